using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Talrenix.Cfm.Library;

namespace ForceView
{
    /// <summary>
    /// The MDI main window: it holds the device windows and the commands that reach the
    /// program's other windows.
    /// </summary>
    public partial class MainForm : Form
    {
        private MenuStrip _menu;
        private ToolStripMenuItem _mFile;
        private ToolStripMenuItem _mAddDevice;
        private ToolStripMenuItem _mRemoveDevice;
        private ToolStripMenuItem _mSignIn;
        private ToolStripMenuItem _mExit;
        private ToolStripMenuItem _mLog;
        private ToolStripMenuItem _mDevice;
        private ToolStripMenuItem _mExportSettings;
        private ToolStripMenuItem _mView;
        private ToolStripMenuItem _mPopupMode;
        private ToolStripMenuItem _mTools;
        private ToolStripMenuItem _mWindow;

        /// <summary>The log state of the active channel's device; the Log commands follow it.</summary>
        private CfmLogState _logState;

        /// <summary>Whether the active device window shows one channel, whose counters can be cleared.</summary>
        private bool _clearEnabled;

        public MainForm()
        {
            InitializeComponent();
            InitializeLogCommands();
            InitializeToolCommands();
            InitializeMonitorCommands();
            InitializeCalibrationCommands();
        }

        /// <summary>The commands of the log, the log viewer, the CSV export and the curve display (MainForm.Log.cs).</summary>
        partial void InitializeLogCommands();

        /// <summary>The commands of the options, users, ATC, counters and defaults (MainForm.Tools.cs).</summary>
        partial void InitializeToolCommands();

        /// <summary>The commands of the monitor windows (MainForm.Monitors.cs).</summary>
        partial void InitializeMonitorCommands();

        /// <summary>The command of the calibration (MainForm.Calibration.cs).</summary>
        partial void InitializeCalibrationCommands();

        private void InitializeComponent()
        {
            _menu = new MenuStrip();
            _mFile = new ToolStripMenuItem("&File");
            _mAddDevice = new ToolStripMenuItem("&Add Device", null, OnAddDevice);
            _mRemoveDevice = new ToolStripMenuItem("&Remove Device", null, OnRemoveDevice);
            _mSignIn = new ToolStripMenuItem("&Sign In...", null, OnSignIn);
            _mExit = new ToolStripMenuItem("E&xit", null, OnExit);
            _mLog = new ToolStripMenuItem("&Log");
            _mDevice = new ToolStripMenuItem("&Device");
            _mExportSettings = new ToolStripMenuItem("&Export Settings...", null, OnExportSettings);
            _mView = new ToolStripMenuItem("&View");
            _mPopupMode = new ToolStripMenuItem("&Popup Mode", null, OnPopupMode);
            _mTools = new ToolStripMenuItem("&Tools");
            _mWindow = new ToolStripMenuItem("&Window");

            _mFile.DropDownItems.AddRange(new ToolStripItem[] { _mAddDevice, _mRemoveDevice, new ToolStripSeparator(), _mSignIn, new ToolStripSeparator(), _mExit });
            _mDevice.DropDownItems.Add(_mExportSettings);
            _mView.DropDownItems.Add(_mPopupMode);
            _menu.Items.AddRange(new ToolStripItem[] { _mFile, _mLog, _mDevice, _mView, _mTools, _mWindow });
            _menu.MdiWindowListItem = _mWindow;

            IsMdiContainer = true;
            MainMenuStrip = _menu;
            Controls.Add(_menu);
            Text = "ForceView";
            ClientSize = new Size(1024, 700);
            StartPosition = FormStartPosition.CenterScreen;
        }

        private DeviceForm ActiveDeviceForm
        {
            get { return ActiveMdiChild as DeviceForm; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _mPopupMode.Text = Program.RM.GetString(Program.Settings.IsPopupDisabled ? "MDI_MinimizeMDI" : "MDI_PopupMode");
            _mExportSettings.Text = Program.RM.GetString("set_ExportCsv") + "...";
        }

        #region File

        /// <summary>A new device with the lowest free id.</summary>
        private void OnAddDevice(object sender, EventArgs e)
        {
            if (!Program.CheckAuthorization(Program.User.Connection))
            {
                return;
            }
            int id = 1;
            while (Program.Models.Exists(m => m.Id == id))
            {
                id++;
            }
            Program.AddDevice(new CfmDeviceModel(id));
        }

        /// <summary>Removes the device of the selected channel tab and its registry file.</summary>
        private void OnRemoveDevice(object sender, EventArgs e)
        {
            DeviceForm form = ActiveDeviceForm;
            if (form == null || !Program.CheckAuthorization(Program.User.Connection))
            {
                return;
            }
            int id = form.CurrentModel.Id;
            if (form.RemoveSelectedDevice())
            {
                File.Delete(CfmRegistry.DirPath + id + ".config");
            }
        }

        private void OnSignIn(object sender, EventArgs e)
        {
            Program.SignIn();
        }

        private void OnExit(object sender, EventArgs e)
        {
            foreach (DeviceForm form in Program.DeviceForms())
            {
                form.AutoGenRequestClose = true;
            }
            Close();
        }

        #endregion

        #region Log

        public void UpdateLogButtons(bool enable)
        {
            _mLog.Enabled = enable;
        }

        public void UpdateLogButtons(CfmLogState state)
        {
            _mLog.Enabled = true;
            _logState = state;
        }

        #endregion

        #region Device

        private void OnExportSettings(object sender, EventArgs e)
        {
            if (ActiveDeviceForm != null)
            {
                ActiveDeviceForm.ExportSettings();
            }
        }

        public void ShowHideConfig(bool isConfigDisabled)
        {
            _mExportSettings.Visible = !isConfigDisabled;
        }

        public void UpdateClearOptions(bool enable)
        {
            _clearEnabled = enable;
        }

        /// <summary>Opens the automatic tolerance calculation for the active device window's device.</summary>
        public void OnAutoTolCalc(object sender, EventArgs e)
        {
            DeviceForm form = ActiveDeviceForm;
            if (form == null || !Program.CheckAuthorization(Program.User.ATCBatchLog))
            {
                return;
            }
            using (var atc = new FormATC { BatchValue = form.AtcBatchValue })
            {
                atc.ShowDialog();
                form.AtcBatchValue = atc.BatchValue;
            }
        }

        #endregion

        #region View

        /// <summary>
        /// Popup mode shows every channel in its popup and minimizes the main window; with popups
        /// disabled it only minimizes.
        /// </summary>
        public void OnPopupMode(object sender, EventArgs e)
        {
            if (!Program.Settings.IsPopupDisabled)
            {
                Program.ShowAllPopups(true);
                Program.Settings.IsPopupModeEnabled = true;
                Program.Settings.Save();
                if (ForceViewRegistry.Interop || ForceViewRegistry.Interop2)
                {
                    Interop2.TriggerEvent(Talrenix.Cfm.Interop2.EventCode.EnterPopupMode);
                }
            }
            WindowState = FormWindowState.Minimized;
        }

        public void PerformPopup()
        {
            _mPopupMode.PerformClick();
        }

        #endregion

        #region Window

        public void TabChanged(int index)
        {
            // Index 0 is the Tiled page, where no single device is selected.
            _mRemoveDevice.Enabled = index != 0;
        }

        /// <summary>Lists the channel in the Window menu; choosing it selects its tab.</summary>
        public void AddChannel(CfmChannel channel)
        {
            var item = new ToolStripMenuItem { Tag = channel };
            item.Click += (sender, e) =>
            {
                ChannelControl cc = Program.GetAllChannelControls().FirstOrDefault(c => c.CfmChannel == channel);
                if (cc != null)
                {
                    cc.DeviceForm.Activate();
                    cc.DeviceForm.SetSelectedTab(cc.Parent as TabPage);
                }
            };
            channel.Disposed += (sender, e) => item.Dispose();
            _mWindow.DropDownItems.Add(item);
        }

        /// <summary>Names the channels of the Window menu, and the signed-in user in the title.</summary>
        public void UpdateTaskLabels()
        {
            foreach (ToolStripItem item in _mWindow.DropDownItems)
            {
                var channel = item.Tag as CfmChannel;
                if (channel != null)
                {
                    item.Text = Program.NameOf(channel);
                }
            }
            Text = "ForceView - " + Program.User.Username;
        }

        #endregion
    }
}
