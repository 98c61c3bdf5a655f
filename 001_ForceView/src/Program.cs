using System;
using System.Windows.Forms;

namespace ForceView
{
    /// <summary>
    /// Start of ForceView: shows the splash while the program loads, then runs the MDI main
    /// window.
    /// </summary>
    public static class Program
    {
        private static MainForm _mdiparent;

        /// <summary>The MDI main window that every device window belongs to.</summary>
        public static MainForm MdiParent { get { return _mdiparent; } }

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SplashForm splash = new SplashForm();
            splash.Show();
            splash.Append();

            _mdiparent = new MainForm();
            splash.Append();

            _mdiparent.Shown += delegate { splash.StartTimerToDestruction(); };
            Application.Run(_mdiparent);
        }
    }
}
