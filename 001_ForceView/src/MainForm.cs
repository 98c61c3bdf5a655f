using System;
using System.Drawing;
using System.Windows.Forms;

namespace ForceView
{
    /// <summary>
    /// The MDI main window: it holds the device windows and the commands that reach the
    /// program's other windows.
    /// </summary>
    public class MainForm : Form
    {
        private MenuStrip _menu;
        private ToolStripMenuItem _mFile;
        private ToolStripMenuItem _mExit;

        public MainForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            _menu = new MenuStrip();
            _mFile = new ToolStripMenuItem("&File");
            _mExit = new ToolStripMenuItem("E&xit", null, OnExit);

            _mFile.DropDownItems.Add(_mExit);
            _menu.Items.Add(_mFile);

            IsMdiContainer = true;
            MainMenuStrip = _menu;
            Controls.Add(_menu);
            Text = "ForceView";
            ClientSize = new Size(1024, 700);
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void OnExit(object sender, EventArgs e)
        {
            Close();
        }
    }
}
