using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Talrenix.Cfm.Interop2;
using Talrenix.Utilities;

namespace ForceView
{
    /// <summary>The languages of the string table, for another program; a new one is kept and shown at once.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ProgId(ProgIds.Language), Guid("2B814490-4DCC-4E24-9A95-57597CA5EC24")]
    public class LanguageManager : ILanguageManager
    {
        public bool SetLanguage(string langCode)
        {
            if (!HasLanguage(langCode))
            {
                return false;
            }
            CultureInfo culture = CultureInfo.GetCultureInfo(langCode);
            Program.MdiParent.Invoke((MethodInvoker)(() =>
            {
                ResourceManager.CultureInfo = culture;
                Program.Settings.Language = culture.LCID;
                Program.Settings.Save();
                foreach (ITranslatable window in Application.OpenForms.OfType<ITranslatable>().ToArray())
                {
                    window.Translate(Program.RM, culture);
                }
            }));
            return true;
        }

        public bool HasLanguage(string langCode)
        {
            return GetLanguages().Contains(langCode);
        }

        /// <summary>The two-letter codes of the languages the string table has a file for.</summary>
        public string[] GetLanguages()
        {
            return Program.RM.GetLanguages();
        }

        public string GetCurrentLanguage()
        {
            return ResourceManager.CultureInfo.TwoLetterISOLanguageName;
        }
    }
}
