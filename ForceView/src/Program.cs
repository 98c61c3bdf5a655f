using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ForceView.Forms;
using Talrenix.Cfm.Controls;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.Imaging;
using Talrenix.Utilities;

namespace ForceView
{
    /// <summary>
    /// Start of ForceView: shows the splash while the program loads its settings, users and
    /// devices, then runs the MDI main window. Holds what the windows share.
    /// </summary>
    public static class Program
    {
        private static MainForm _mdiparent;
        private static ProgressForm _progress;
        private static System.Threading.Timer _portTimer;
        private static string _ports;
        private static Form _singlePopup;

        /// <summary>The MDI main window that every device window belongs to.</summary>
        public static MainForm MdiParent { get { return _mdiparent; } }

        public static GlobalSettings Settings { get; private set; }

        /// <summary>The program's string table.</summary>
        public static ResourceManager RM { get; private set; }

        public static CfmUserDatabase UserDatabase { get; private set; }

        /// <summary>The signed-in user.</summary>
        public static CfmUser User { get; private set; }

        /// <summary>The one configuration dialog.</summary>
        public static SettingsForm SettingsForm { get; private set; }

        public static readonly OpenFileDialog OpenFileDialog = new OpenFileDialog();
        public static readonly SaveFileDialog SaveFileDialog = new SaveFileDialog();

        /// <summary>Signs out to the default user when it elapses; any key or mouse input restarts it.</summary>
        public static readonly Timer IdleTimer = new Timer();

        /// <summary>The device models of the device windows.</summary>
        public static readonly List<CfmDeviceModel> Models = new List<CfmDeviceModel>();

        /// <summary>The mini views of the tiled device windows.</summary>
        public static readonly List<MiniView> Miniviews = new List<MiniView>();

        /// <summary>Raised, from a pool thread, when a serial port or USB device comes or goes.</summary>
        public static event Action PortsChanged;

        public static class AssemblyInfo
        {
            public static readonly string Version = typeof(Program).Assembly.GetName().Version.ToString();
        }

        #region Start

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SplashForm splash = new SplashForm();
            splash.Show();
            splash.Append();

            // The program's folder; Application.StartupPath is the host's when another process runs Main.
            string startupPath = AppDomain.CurrentDomain.BaseDirectory;
            ForceViewRegistry.Initialize(args, startupPath);
            Settings = new GlobalSettings();
            ResourceManager.CultureInfo = new CultureInfo(Settings.Language);
            RM = new ResourceManager(Path.Combine(startupPath, "Strings", "ForceView"));
            CfmOps.RM = RM;
            SettingsForm.HelpRM = new ResourceManager(Path.Combine(startupPath, "Strings", "Help"));
            splash.Append();

            _mdiparent = new MainForm();
            CfmOps.Control = _mdiparent;
            UserDatabase = new CfmUserDatabase(CfmRegistry.DirPath + "users.db");
            User = UserDatabase.GetUser(CfmUser.DefaultUsername);
            IdleTimer.Interval = Settings.AutoSignOutInterval;
            IdleTimer.Tick += (sender, e) => SetUser(UserDatabase.GetUser(CfmUser.DefaultUsername));
            IdleTimer.Start();
            Application.AddMessageFilter(new InputFilter());
            SettingsForm = new SettingsForm();
            SettingsForm.VisibleChanged += delegate { ShowUpDownText(SettingsForm); };
            splash.Append();

            int[] ids = CfmRegistry.GetDeviceIds();
            foreach (int id in ids.Length > 0 ? ids : new[] { 1 })
            {
                var model = new CfmDeviceModel(id);
                DeviceForm form = AddDevice(model);
                AutoConnect ac = model.Registry.AC;
                if (ac.Enabled)
                {
                    // Connects once the main window is shown, so the device window has its handle to invoke on.
                    _mdiparent.Shown += delegate { form.SetConnection(model, ToConnectEventArgs(ac), true); };
                }
            }
            _ports = PortList();
            _portTimer = new System.Threading.Timer(OnPollPorts, null, 2000, 2000);
            splash.Append();

            _mdiparent.Shown += delegate { splash.StartTimerToDestruction(); };
            if (ForceViewRegistry.Interop || ForceViewRegistry.Interop2)
            {
                _mdiparent.Shown += delegate { Interop2.TriggerEvent(Talrenix.Cfm.Interop2.EventCode.ApplicationStart); };
                _mdiparent.FormClosed += delegate { Interop2.TriggerEvent(Talrenix.Cfm.Interop2.EventCode.ApplicationExit); };
            }
            Application.Run(_mdiparent);

            _portTimer.Dispose();
            foreach (CfmDeviceModel model in Models.ToArray())
            {
                model.Dispose();
            }
            UserDatabase.Dispose();
        }

        /// <summary>
        /// Gives the model a device window, or in multi-channel mode a tab in the one device
        /// window, and keeps its registry file so the device is there at the next start.
        /// </summary>
        internal static DeviceForm AddDevice(CfmDeviceModel model)
        {
            model.Registry.Save();
            Models.Add(model);
            model.Disposed += (sender, e) => Models.Remove(model);
            DeviceForm form = Settings.MultiChannel ? DeviceForms().FirstOrDefault() : null;
            if (form == null)
            {
                form = new DeviceForm(model) { MdiParent = _mdiparent };
                form.CommOffline(model);
                form.Show();
            }
            else
            {
                var channel = new CfmChannel(1);
                model.AddChannel(channel);
                form.AddChannel(channel, true);
            }
            return form;
        }

        private static ConnectEventArgs ToConnectEventArgs(AutoConnect ac)
        {
            var type = (ConnectionType)Enum.Parse(typeof(ConnectionType), ac.Type);
            ConnectionInfo info;
            switch (type)
            {
                case ConnectionType.Serial:
                    info = new ConnectionInfo(ac.ComPort, (SerialBaudRate)ac.Baud);
                    break;
                case ConnectionType.Usb:
                    info = new ConnectionInfo(ac.UsbSerial, ac.Baud);
                    break;
                default:
                    info = new ConnectionInfo(IPAddress.Parse(ac.Address), ac.Port);
                    break;
            }
            return new ConnectEventArgs(type, info, true);
        }

        internal static IEnumerable<DeviceForm> DeviceForms()
        {
            return _mdiparent.MdiChildren.OfType<DeviceForm>();
        }

        #endregion

        #region Users

        /// <summary>
        /// True when the privilege read last is set; otherwise a user of the user database who
        /// holds it may sign in, and then it is true.
        /// </summary>
        public static bool CheckAuthorization(bool privilege)
        {
            if (privilege)
            {
                return true;
            }
            int index = CfmUser.PreviousGetIndex;
            CfmUser user = AskUser();
            if (user == null)
            {
                return false;
            }
            if (!user.Get(index))
            {
                MessageBox.Show(user.Username + " may not do this.", "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            SetUser(user);
            return true;
        }

        /// <summary>Passes for a user of the user database who holds every privilege.</summary>
        public static bool PassSecretCheck()
        {
            CfmUser user = AskUser();
            return user != null && user.GenerateString().IndexOf('0') < 0;
        }

        public static void SignIn()
        {
            CfmUser user = AskUser();
            if (user != null)
            {
                SetUser(user);
            }
        }

        /// <summary>Back to the default user, as after the idle interval.</summary>
        public static void SignOut()
        {
            SetUser(UserDatabase.GetUser(CfmUser.DefaultUsername));
        }

        /// <summary>The user whose name and password were entered; null when cancelled or wrong.</summary>
        private static CfmUser AskUser()
        {
            using (var form = new SignInForm())
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                CfmUser user = UserDatabase.GetUser(form.UserName, form.Password);
                if (user == null)
                {
                    MessageBox.Show("Unknown user name or wrong password.", "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                return user;
            }
        }

        private static void SetUser(CfmUser user)
        {
            User = user;
            foreach (DeviceForm form in DeviceForms())
            {
                form.ShowUserControls();
                form.SetTrendDraggingLimits();
            }
            foreach (MiniView view in Miniviews)
            {
                view.ShowUserControls();
            }
            foreach (ChannelControl cc in GetAllChannelControls())
            {
                if (cc.PopupForm != null)
                {
                    ((MiniView)cc.PopupForm.PopupControl).ShowUserControls();
                    cc.PopupForm.CanMove = user.MovePopups;
                }
            }
            _mdiparent.UpdateTaskLabels();
        }

        private class InputFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // WM_KEYFIRST to WM_KEYLAST and WM_MOUSEFIRST to WM_MOUSELAST
                if ((m.Msg >= 0x100 && m.Msg <= 0x109) || (m.Msg >= 0x200 && m.Msg <= 0x20E))
                {
                    IdleTimer.Stop();
                    IdleTimer.Start();
                }
                return false;
            }
        }

        #endregion

        #region Channels and popups

        public static IEnumerable<ChannelControl> GetAllChannelControls()
        {
            return DeviceForms().SelectMany(form => form.ChannelControls).ToArray();
        }

        public static IEnumerable<CfmDeviceModel> GetAllDeviceModels()
        {
            return Models;
        }

        /// <summary>The channel's name, or the default unit name with device id and channel number.</summary>
        public static string NameOf(CfmChannel channel)
        {
            if (!string.IsNullOrEmpty(channel.Registry.Name))
            {
                return channel.Registry.Name;
            }
            return string.Format("{0} {1}.{2}", Settings.DefaultUnitName, channel.CfmModel.Id, channel.Number);
        }

        /// <summary>Renames the channel; an empty name gives back the default one.</summary>
        public static void EditName(CfmChannel channel)
        {
            using (var form = new NameForm(NameOf(channel), Properties.Resources.tick, Properties.Resources.cross))
            {
                form.Text = RM.GetString("DF_Name");
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                channel.Registry.Name = form.TheName;
            }
            channel.CfmModel.Registry.Save();
            foreach (DeviceForm form in DeviceForms())
            {
                form.SynchronizeTabNames();
            }
            foreach (ChannelControl cc in GetAllChannelControls())
            {
                if (cc.CfmChannel == channel && cc.PopupForm != null)
                {
                    cc.PopupForm.Text = NameOf(channel);
                }
            }
            _mdiparent.UpdateTaskLabels();
        }

        public static MiniView InitializeNewMiniview(CfmChannel channel)
        {
            var view = new MiniView(channel);
            Miniviews.Add(view);
            view.Disposed += (sender, e) => Miniviews.Remove(view);
            return view;
        }

        /// <summary>
        /// Shows or hides the popup of every channel; with the single popup window option one
        /// window at the saved place holds the mini views of all channels instead.
        /// </summary>
        public static void ShowAllPopups(bool show)
        {
            if (!show && _singlePopup != null)
            {
                Settings.SinglePopupWindowLocation = _singlePopup.Location;
                Settings.SinglePopupWindowSize = _singlePopup.Size;
                _singlePopup.Dispose();
            }
            if (show && Settings.SinglePopupWindow)
            {
                ShowSinglePopup();
                return;
            }
            foreach (DeviceForm form in DeviceForms())
            {
                foreach (ChannelControl cc in form.ChannelControls.ToArray())
                {
                    form.ShowPopup(cc, show, true);
                }
            }
        }

        private static void ShowSinglePopup()
        {
            if (_singlePopup != null)
            {
                return;
            }
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            foreach (ChannelControl cc in GetAllChannelControls())
            {
                MiniView view = InitializeNewMiniview(cc.CfmChannel);
                view.Expanded += cc.DeviceForm.OnMiniViewExpanded;
                panel.Controls.Add(view);
            }
            _singlePopup = new Form
            {
                Text = "ForceView",
                ControlBox = false,
                ShowInTaskbar = false,
                TopMost = true,
                FormBorderStyle = Settings.PopupBorderStyle,
                Opacity = Settings.PopupOpacity / 100,
                StartPosition = FormStartPosition.Manual,
                Location = Settings.SinglePopupWindowLocation,
            };
            if (!Settings.SinglePopupWindowSize.IsEmpty)
            {
                _singlePopup.Size = Settings.SinglePopupWindowSize;
            }
            _singlePopup.Controls.Add(panel);
            _singlePopup.Disposed += delegate { _singlePopup = null; };
            _singlePopup.Show();
        }

        public static void SetAllPopupsTopMost(bool topMost)
        {
            if (_singlePopup != null)
            {
                _singlePopup.TopMost = topMost;
            }
            foreach (ChannelControl cc in GetAllChannelControls())
            {
                if (cc.PopupForm != null)
                {
                    cc.PopupForm.TopMost = topMost;
                }
            }
        }

        #endregion

        #region Curves and trends

        /// <summary>Gives the channel the colours of the colour file; trends of a log cannot be dragged.</summary>
        public static void MakePretty(CfmChannel channel, bool logMode)
        {
            channel.SetColors(CfmColorRegistry.CurveColors, CfmColorRegistry.ThumbColors, CfmColorRegistry.TrendColors);
            DisableTrendDragging(channel, logMode);
        }

        public static void DisableTrendDragging(CfmChannel channel, bool disable)
        {
            foreach (TrendGraph trend in channel.Trends)
            {
                trend.CanDrag = !disable;
            }
        }

        /// <summary>
        /// Shows the curve images of the models' channels and the other given controls (such as
        /// counters) full screen until the zoom view is closed.
        /// </summary>
        public static void GoIntoZoomMode(Form owner, CfmDeviceModel[] models, Control[] items)
        {
            var controls = new List<Control>();
            foreach (CfmDeviceModel model in models)
            {
                foreach (CfmChannel channel in model.Channels)
                {
                    controls.Add(channel.CurveImage);
                }
            }
            controls.AddRange(items.Where(c => !(c is CurveImage)));
            using (var zoom = new ZoomForm(controls))
            {
                zoom.Text = owner.Text;
                zoom.ShowDialog();
            }
        }

        /// <summary>
        /// Mono docks an up-down's text box before its spinner, which then covers the right of the
        /// box and hides right-aligned numbers; with the box in front, the spinner docks first.
        /// </summary>
        internal static void ShowUpDownText(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is UpDownBase)
                {
                    c.Controls[c.Controls.Count - 1].BringToFront();
                }
                ShowUpDownText(c);
            }
        }

        public static void SetIcon(Form form, Image image)
        {
            form.Icon = Icon.FromHandle(((Bitmap)image).GetHicon());
        }

        #endregion

        #region Connection menu

        /// <summary>Fills a device window's connection menu with Ethernet, the serial ports and the USB devices.</summary>
        public static void CommOffline(ToolStripDropDownButton button, ConnectHandlers handlers)
        {
            button.DropDownItems.Clear();
            button.Text = RM.GetString("DF_Connection");
            button.DropDownItems.Add(new ToolStripMenuItem("Ethernet...", null, handlers.Ethernet));
            foreach (string port in SerialPort.GetPortNames())
            {
                button.DropDownItems.Add(new ToolStripMenuItem(port, null, handlers.Serial));
            }
            foreach (FT_DeviceInfo device in UsbConnection.GetDevices())
            {
                button.DropDownItems.Add(new ToolStripMenuItem("USB " + device.SerialNumber, null, handlers.Usb) { Tag = device });
            }
        }

        /// <summary>Leaves only the disconnect item and names the device's board and firmware.</summary>
        public static void CommOnline(ToolStripDropDownButton button, IdResponse id, ToolStripMenuItem close)
        {
            button.DropDownItems.Clear();
            button.DropDownItems.Add(close);
            if (id != null)
            {
                button.Text = string.Format("{0} {1}", id.BoardID, id.Firmware.Trim());
            }
        }

        private static string PortList()
        {
            return string.Join(";", SerialPort.GetPortNames()) + "|" + string.Join(";", UsbConnection.GetDevices().Select(d => d.SerialNumber));
        }

        private static void OnPollPorts(object state)
        {
            string ports = PortList();
            if (ports != _ports)
            {
                _ports = ports;
                if (PortsChanged != null)
                {
                    PortsChanged();
                }
            }
        }

        #endregion

        #region Progress

        public static ProgressForm ShowProgressStatus(Form owner)
        {
            _progress = new ProgressForm();
            _progress.Show(owner);
            return _progress;
        }

        public static bool IsProgressVisible()
        {
            return _progress != null && _progress.Visible;
        }

        public static void UpdateProgress(int percent)
        {
            if (_progress != null)
            {
                _progress.Progress = percent;
            }
        }

        public static void DisposeProgressForm()
        {
            if (_progress != null)
            {
                _progress.Dispose();
                _progress = null;
            }
        }

        #endregion
    }
}
