namespace ForceView.Properties
{
    /// <summary>The program's .NET application settings; the real ones live in GlobalSettings.</summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return _default; }
        }
    }
}
