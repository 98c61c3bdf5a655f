/*
 * Hosts the device channels of one or more connected models as tabs, plus a fixed tiled tab at
 * index 0 that lays every channel out side by side. It connects models over serial, Ethernet or
 * USB, and reads settings and curves from the device on thread-pool threads. Results go back to
 * the UI thread through Invoke or BeginInvoke. The shared ResourceCounter is entered around each
 * pending operation, and OnFormClosing lets a user close go ahead only when WaitOne(0) succeeds.
 * Toolbar handlers cover learning, tolerance-region editing, profiles, configuration, zoom,
 * logging to database files and ATC reports. Each handler acts on the channel of the selected tab,
 * held in _currentChannel.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.Imaging;
using Talrenix.PcControls;
using Talrenix.Utilities;
using Talrenix.Cfm.Controls;
using System.Timers;
using ForceView.Forms;
using Talrenix.Cfm.Interop;
using Talrenix.Cfm.Interop2;

#endregion

namespace ForceView
{
    public class DeviceForm : Form, ITranslatable
    {
        #region Data

        /// <summary>
        /// Shared by every instance. White is the idle state of the transmit and receive
        /// indicators, red marks received traffic and green marks sent traffic. The tick, refresh
        /// and cross images go on the three region-edit buttons.
        /// </summary>
        private static readonly Image _imgwhite = global::ForceView.Properties.Resources.bullet_white;
        private static readonly Image _imgred = global::ForceView.Properties.Resources.bullet_red;
        private static readonly Image _imggreen = global::ForceView.Properties.Resources.bullet_green;
        private static readonly Image _imgtick = global::ForceView.Properties.Resources.tick;
        private static readonly Image _imgrefresh = global::ForceView.Properties.Resources.arrow_refresh;
        private static readonly Image _imgcross = global::ForceView.Properties.Resources.cross;

        /// <summary>
        /// Each timer fires 250 ms after it is last restarted and sets its indicator back to white.
        /// OnRawDataSent and OnRawDataReceived restart them.
        /// </summary>
        private System.Timers.Timer _timerTransmit = new System.Timers.Timer();
        private System.Timers.Timer _timerReceive = new System.Timers.Timer();
        /// <summary>
        /// Holds one ChannelControl per channel tab. AddChannel appends to it, and each control's
        /// Disposed handler removes itself, so the list follows the open tabs.
        /// </summary>
        private readonly List<ChannelControl> _channelControls = new List<ChannelControl>();
        /// <summary>
        /// Holds each distinct device model shown in this form once, and is accessed under lock. A
        /// model removes itself when disposed, and RemoveSelectedDevice disposes the whole form
        /// once the list is empty.
        /// </summary>
        private readonly List<CfmDeviceModel> _models = new List<CfmDeviceModel>();
        /// <summary>
        /// Enter and Exit calls are paired around background reads and queued UI work. The
        /// constructor holds one entry for the form's lifetime, which OnFormClosing releases before
        /// testing WaitOne(0).
        /// </summary>
        private readonly ResourceCounter _rc = new ResourceCounter();
        private ToolStripMenuItem _tsCommClose;
        /// <summary>
        /// Compared with the tab count, which includes the tiled tab. With 3 channels the count is
        /// 4, not above the threshold, so tiled view stacks HorizontalContainers. With 4 channels
        /// the count is 5, so it uses scrolling MiniViews.
        /// </summary>
        private const Int32 HorizontalCountThreshold = 4;
        /// <summary>
        /// The channel that command-bar actions act on. It is set by the constructor and on each
        /// switch to a channel tab; CurrentModel is derived from it.
        /// </summary>
        private CfmChannel _currentChannel;
        /// <summary>
        /// Set while the form is closing so the raw-data handlers stop posting indicator updates to
        /// a form that is going away. It is cleared again when a user close is refused.
        /// </summary>
        private Boolean _closing;
        /// <summary>
        /// Menu handlers passed to Program.CommOffline so it can build the connection drop-down for
        /// each transport.
        /// </summary>
        private readonly ConnectHandlers _ch;
        /// <summary>
        /// Cached delegates that set an indicator image. Timers and connection events run off the
        /// UI thread and post these through BeginInvoke.
        /// </summary>
        private readonly Action<Image> _delInvokedReceive;
        private readonly Action<Image> _delInvokedTransmit;

        #endregion

        public DeviceForm(CfmDeviceModel model)
        {
            // This entry is the form's own hold on the counter; OnFormClosing exits it.
            _rc.Enter();

            _ch = new ConnectHandlers
            {
                Ethernet = OnConnectEthernet,
                Serial = OnConnectSerial,
                Usb = OnConnectUsb
            };

            // While false, OnFormClosing cancels every close requested by the user.
            AutoGenRequestClose = false;

            InitializeComponent();
            ShowUserControls();

            Disposed += OnDisposed;

            Program.SetIcon(this, global::ForceView.Properties.Resources.drive);
            
            Program.SettingsForm.SettingsSaved += OnSettingsFormSaved;
            Program.SettingsForm.SettingsSaving += OnSettingsFormSaving;

            // In multi-channel mode window state and toolbar placement apply at once. Otherwise
            // they wait for Shown, so they apply after the form is first displayed.
            if (Program.Settings.MultiChannel)
            {
                LoadSettings();
            }
            else
            {
                Shown += (a, b) => LoadSettings();
            }

            _tableTiled.Resize += OnTableTiledResized;

            _tsCommClose = new ToolStripMenuItem
            {
                Image = global::ForceView.Properties.Resources.disconnect
            };
            _tsCommClose.Click += OnCommClose;

            _delInvokedReceive = img => _tsReceive.Image = img;
            _timerReceive.Interval = 250;
            // Elapsed runs on a thread-pool thread, so the image change is posted to the UI
            // thread. Exceptions are swallowed, for example when the window handle no longer
            // exists after disposal.
            _timerReceive.Elapsed += (a, b) =>
                {
                    try
                    {
                        BeginInvoke(_delInvokedReceive, _imgwhite);
                    }
                    catch
                    {
                    }
                };

            _delInvokedTransmit = img => _tsTransmit.Image = img;
            _timerTransmit.Interval = 250;
            _timerTransmit.Elapsed += (a, b) =>
            {
                try
                {
                    BeginInvoke(_delInvokedTransmit, _imgwhite);
                }
                catch
                {
                }
            };

            // Every form starts with channel 1 of the given model. InsertIntoTabs places it after
            // the tiled tab, so index 1 selects it and raises OnTabChannelChanged, which sets the
            // connection menu state.
            _currentChannel = new CfmChannel(1);
            model.AddChannel(_currentChannel);
            AddChannel(_currentChannel);
            SetTrendDraggingLimits();
            _tabChannels.SelectedIndex = 1;
            Program.PortsChanged += OnPortsChanged;

            // The Overlap button exists only when the registry enables it.
            if (!ForceViewRegistry.Overlap) _tsOverlap.Dispose();

            Translate(Program.RM, ResourceManager.CultureInfo);

            // On primary screens at least 1024 pixels wide the toolbar font is enlarged to 12 pt
            // and the minimum size grows to fit it.
            if (Screen.PrimaryScreen.Bounds.Width >= 1024)
            {
                _toolStripMain.Font = new Font("Trebuchet MS", 12);
                MinimumSize = new Size(640, 520);
            }
        }

        /// <summary>
        /// Expects the sender to be the new profile path string and shows its file name without the
        /// extension. The label update is posted because the event may come from another thread. A
        /// sender that is not a string is ignored.
        /// </summary>
        void OnProfileChanged(object sender, EventArgs e)
        {
            string profileName;
            var path = sender as string;
            if(path != null)
            {
                profileName = Path.GetFileNameWithoutExtension(path);
                BeginInvoke((MethodInvoker)(() => this._tsProfileName.Text = string.Format("{0}:  {1}", Program.RM.GetString("DF_Profile"), profileName)));
            }

        }

        /// <summary>
        /// Shows the controls that are user dependent.
        /// </summary>
        public void ShowUserControls()
        {
            this._tsLearn.Visible = Program.User.ShowLearnBtn;
        }

        #region Events

        /// <summary>
        /// Unsubscribes from the static Program events so the disposed form is never called back,
        /// then stops the timers and saves toolbar placement. The while loop ends only because each
        /// model's Disposed handler, added in AddChannel, removes it from _models.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            Program.PortsChanged -= OnPortsChanged;
            Program.SettingsForm.SettingsSaved -= OnSettingsFormSaved;
            Program.SettingsForm.SettingsSaving -= OnSettingsFormSaving;

            _rc.Dispose();

            _timerTransmit.Dispose();
            _timerReceive.Dispose();
            SaveSettings();

            while (_models.Count > 0)
            {
                ClearListeners(_models[0].Connection);
                _models[0].Dispose();
            }
        }

        /// <summary>
        /// Enables or disables the learn and configuration buttons.
        /// </summary>
        /// <param name="enable"></param>
        public void EnableButtons(bool enable)
        {
            _tsLearn.Enabled = enable;   
            _tsConfig.Enabled = enable;
        }


        /// <summary>
        /// This always occurs before DeviceForm.OnDisposed() above.
        /// Does not dispose this form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // For a user close the form releases its own counter entry. If WaitOne(0) then fails,
            // the close is cancelled and the entry is taken back so the count stays balanced.
            // Closes for any other reason release the entry without waiting.
            _closing = true;
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (AutoGenRequestClose)
                {
                    _rc.Exit();
                    e.Cancel = !_rc.WaitOne(0);
                    if (e.Cancel)
                    {
                        _rc.Enter();
                    }
                }
                else
                {
                    // User closes are refused outright unless AutoGenRequestClose is set.
                    _closing = false;
                    e.Cancel = true;
                }
            }
            else
            {
                _rc.Exit();
            }
        }

        /// <summary>
        /// Program.PortsChanged may be raised on another thread, so the handler re-posts itself to
        /// the UI thread.
        /// </summary>
        private void OnPortsChanged()
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)OnPortsChanged);
            }
            else
            {
                CfmDeviceModel model = CurrentModel;
                // The connection drop-down is rebuilt from the new port list only when the current
                // model has no connection. A connected model's menu, which holds just the
                // disconnect item, is left alone.
                if (model.ConnectionArgs == null)
                {
                    Program.CommOffline(this._tsComm, _ch);
                }
            }
        }

        /// <summary>
        /// HorizontalContainers split the panel height evenly; three of them in a 600 px panel get
        /// 200 px each. The FlowLayoutPanel lays out MiniViews itself. A lone control of either
        /// kind gets half the height.
        /// </summary>
        private void OnTableTiledResized(object sender, EventArgs e)
        {
            if (this._tableTiled.Controls.Count > 1)
            {
                if (_tableTiled.Controls[0] is HorizontalContainer)
                {
                    foreach (Control control in this._tableTiled.Controls)
                    {
                        control.Size = new Size(_tableTiled.Width, _tableTiled.Height / _tableTiled.Controls.Count);
                    }
                }


            }
            else if (this._tableTiled.Controls.Count == 1)
            {
                this._tableTiled.Controls[0].Size = new Size(_tableTiled.Width, _tableTiled.Height / 2);
            }
        }

        /// <summary>
        /// May arrive from the settings form's thread, so it is re-posted. pair.A is the success
        /// flag. Only the active MDI child reports the result, so several open device forms do not
        /// each show a message.
        /// </summary>
        private void OnSettingsFormSaved(Pair<Boolean, CfmDeviceModel> pair)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action<Pair<Boolean, CfmDeviceModel>>)OnSettingsFormSaved, pair);
            }
            else
            {
                Cursor = Cursors.Default;
                if (this == Program.MdiParent.ActiveMdiChild)
                {
                    if (pair.A)
                    {
                        NotifyStatus(Program.RM.GetString("msg_SettingsWritten"));
                    }
                    else
                    {
                        CfmMessages.CannotWriteSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the wait cursor until OnSettingsFormSaved resets it. The status text appears only
        /// on the active MDI child.
        /// </summary>
        private void OnSettingsFormSaving(Pair<Boolean, CfmDeviceModel> pair)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke((Action<Pair<Boolean, CfmDeviceModel>>)OnSettingsFormSaving, pair);
            }
            else
            {
                Cursor = Cursors.WaitCursor;
                if (this == Program.MdiParent.ActiveMdiChild)
                {
                    NotifyStatus(Program.RM.GetString("msg_SettingsWriting"));
                }
            }
        }

        /// <summary>
        /// With show set, creates at most one popup per channel control. A saved PopupLocation of
        /// Point.Empty means the popup was never placed, so the default start position is kept.
        /// Otherwise the saved size and location are restored manually. After showing, the actual
        /// location and size are written back to the channel registry.
        /// </summary>
        internal void ShowPopup(ChannelControl cc, Boolean show, Boolean save)
        {
            if (show)
            {
                if (cc.PopupForm != null) return;
                var channel = cc.CfmChannel;
                channel.Registry.PopupOpacity = Program.Settings.PopupOpacity;
                var mv = new MiniView(channel);
                cc.PopupForm = new PopupForm(mv, channel.Registry, OnMiniViewExpanded);
                if (channel.Registry.PopupLocation != Point.Empty)
                {
                    cc.PopupForm.Size = channel.Registry.PopupSize;
                    cc.PopupForm.Location = channel.Registry.PopupLocation;
                    cc.PopupForm.StartPosition = FormStartPosition.Manual;
                }
                cc.PopupForm.Disposed += cc.OnPopupDisposed;
                cc.PopupForm.Text = Program.NameOf(channel);
                cc.PopupForm.CanMove = Program.User.MovePopups;
                cc.PopupForm.ControlBox = false;
                cc.PopupForm.FormBorderStyle = Program.Settings.PopupBorderStyle;
                cc.PopupForm.MinimumSize = new Size(100, 150);
                cc.PopupForm.Show();

                // The popup is registered with Interop when enabled, and with Interop2 only when
                // Interop is off.
                if (ForceViewRegistry.Interop)
                {
                    Interop.AddPopup(cc.PopupForm, channel);
                }
                else if (ForceViewRegistry.Interop2)
                {
                    Interop2.AddPopup(cc.PopupForm, channel);
                }
                channel.Registry.PopupLocation = cc.PopupForm.Location;
                channel.Registry.PopupSize = cc.PopupForm.Size;
            }
            else if(cc.PopupForm != null)
            {
                var popupControl = cc.PopupForm.PopupControl;
                // When the popup control reports a different size, its size and location are not
                // saved. The border style is saved in every case before Terminate.
                if (!popupControl.IsOtherSize)
                {
                    cc.PopupForm.PopupSettings.PopupSize = cc.PopupForm.Size;
                    cc.PopupForm.PopupSettings.PopupLocation = cc.PopupForm.Location;
                }
                Program.Settings.PopupBorderStyle = cc.PopupForm.FormBorderStyle;
                cc.PopupForm.Terminate(save);
            }
        }
        #endregion


        #region Tabbed Channels / Tiled View

        /// <summary>
        /// Disposal is recursive
        /// </summary>
        private void DisposeAllTiledControls()
        {
            // Each channel control restores its parent controls before the tiled controls are
            // disposed, because disposing a tiled control also disposes everything still inside
            // it.
            foreach (var cc in _channelControls)
            {
                cc.RestoreParentControls();
            }

            // Controls[0] is disposed repeatedly because disposal removes the control from the
            // collection, which a foreach over it would not survive.
            while (this._tableTiled.Controls.Count > 0)
            {
                this._tableTiled.Controls[0].Dispose();
            }
        }

        /// <summary>
        /// The tiled branch rebuilds the tiled panel from scratch on every visit, using the channel
        /// tabs from index 1 onwards, and turns off the connection menu. The channel branch makes
        /// the selected tab's channel current and rebuilds the connection menu from its model. Both
        /// branches then report the new index to the MDI parent.
        /// </summary>
        internal void OnTabChannelChanged(object o, EventArgs e)
        {
            if (this._tabChannels.SelectedTab == this._tpTiled) //new tiled mode
            {
                SetCommandBar(true);

                _tsComm.Enabled = false; //new tiled mode
                _tsComm.Text = "n/a";

                lock (_channelControls)
                {
                    foreach (ChannelControl cc in _channelControls)
                        cc.RestoreParentControls();
                }

                while (_tableTiled.Controls.Count > 0)
                    _tableTiled.Controls[0].Dispose();

                if (_tabChannels.TabCount > HorizontalCountThreshold)
                {
                    // This is somehow implemented via FlowLayoutPanel for a quick approach.
                    _tableTiled.AutoScroll = true;
                    // Alternates the background colour: the first MiniView gets Control, the
                    // second ControlDark, and so on.
                    Boolean switcher = false;
                    for (int i = 1; i < _tabChannels.TabCount; ++i)
                    {
                        var cc = _tabChannels.TabPages[i].Tag as ChannelControl;
                        var mv = Program.InitializeNewMiniview(cc.CfmChannel);
                        mv.Expanded += OnMiniViewExpanded;
                        switcher = !switcher;
                        mv.ContainerBackColor = switcher ? SystemColors.Control : SystemColors.ControlDark;

                        _tableTiled.Controls.Add(mv);
                    }
                }
                else
                {
                    _tableTiled.AutoScroll = false;
                    for (int i = 1; i < _tabChannels.TabCount; ++i)
                    {
                        var cc = _tabChannels.TabPages[i].Tag as ChannelControl;
                        var hc = new HorizontalContainer(cc.CfmChannel);

                        _tableTiled.Controls.Add(hc);
                    }
                    // Sizes the new HorizontalContainers at once instead of waiting for the next
                    // resize.
                    OnTableTiledResized(null, null);
                }

                // Lists every non-empty profile name with a "; " after each; channels without a
                // profile are skipped.
                var sb = new StringBuilder();
                sb.Append(Program.RM.GetString("DF_Profile"));
                sb.Append(":  ");
                for (int i = 1; i < _tabChannels.TabCount; ++i)
                {
                    var cc = _tabChannels.TabPages[i].Tag as ChannelControl;
                    if (cc.CfmChannel.ProfileName.Length > 0)
                    {
                        sb.Append(cc.CfmChannel.ProfileName);
                        sb.Append("; ");
                    }
                }
                _tsProfileName.Text = sb.ToString();
            }
            else //old tabbed mode (pre v2.2.8)
            {
                this._toolStripMain.Enabled = true;
                this._tsComm.Enabled = true;

                foreach (var cc in _channelControls)
                    cc.RestoreParentControls();

                // Relies on each channel tab's first child being its ChannelControl, as AddChannel
                // builds it.
                _currentChannel = (_tabChannels.SelectedTab.Controls[0] as ChannelControl).CfmChannel;
                if (CurrentModel.ConnectionArgs != null)
                {
                    CommOnline(CurrentModel);
                }
                else
                {
                    CommOffline(CurrentModel);
                }
                
                this._tsProfileName.Text = String.Format("{0}:  {1}", Program.RM.GetString("DF_Profile"), this._currentChannel.ProfileName);

                SetCommandBar(_tabChannels.SelectedTab == _tpTiled);
            }

            Program.MdiParent.TabChanged(this._tabChannels.SelectedIndex);
        }

        /// <summary>
        /// In tiled mode the profile, config and name buttons are disabled. Regions is disabled in
        /// basic mode. Otherwise Regions is enabled only outside tiled mode and while no region
        /// edit is active on the curve. Regions and Profile are hidden when the model's
        /// configuration is disabled.
        /// </summary>
        private void SetCommandBar(Boolean tiled)
        {
            this._tsProfile.Enabled = !tiled;

            if (this._currentChannel.Memory.ChannelSettings != null && _currentChannel.Memory.ChannelSettings.BasicModeEnabled)
            {
                this._tsRegions.Enabled = false;
            }
            else
            {
                this._tsRegions.Enabled = !tiled && !this._currentChannel.CurveImage.ShowHR && !this._currentChannel.CurveImage.ShowVR;
            }
            this._tsRegions.Visible = !CurrentModel.IsConfigDisabled;

            this._tsProfile.Visible = !CurrentModel.IsConfigDisabled;
            this._tsConfig.Visible = true;
            _tsConfig.Enabled = !tiled;
            _tsName.Enabled = !tiled;
            Program.MdiParent.ShowHideConfig(CurrentModel.IsConfigDisabled);
            Program.DisableTrendDragging(_currentChannel, CurrentModel.IsConfigDisabled);
            Program.MdiParent.UpdateLogButtons(false);
            Program.MdiParent.UpdateClearOptions(!tiled);
            // Log status is refreshed only for a single channel, since it depends on CurrentModel.
            if (!tiled)
            {
                OnLogStateChanged(null, CurrentModel.State.LogState);
            }
        }

        #endregion

        #region General

        /// <summary>
        /// Read by OnFormClosing to decide whether a user close may go ahead.
        /// </summary>
        public Boolean AutoGenRequestClose { get; set; }

        public Int32 AtcBatchValue { get; set; }
      
        /// <summary>
        /// Static, so every handler hears channels added to any DeviceForm; raised at the end of
        /// AddChannel.
        /// </summary>
        internal static event TypedEventHandler<CfmChannel> ChannelAdded;

        internal CfmChannel CurrentChannel
        {
            get { return _currentChannel; }
        }

        internal CfmDeviceModel CurrentModel
        {
            get { return _currentChannel.CfmModel; }
        }

        internal List<ChannelControl> ChannelControls
        {
            get { return _channelControls; }
        }

        /// <summary>
        /// Null while the tiled tab is selected.
        /// </summary>
        internal ChannelControl ActiveChannelControl
        {
            get
            {
                if (_tabChannels.SelectedTab != _tpTiled)
                {
                    return _tabChannels.SelectedTab.Tag as ChannelControl;
                }
                return null;
            }
        }

        /// <summary>
        /// Iterates the live control collection lazily, so the panel must not change while a caller
        /// is still enumerating.
        /// </summary>
        internal IEnumerable<Control> TiledControls
        {
            get
            {
                foreach (Control c in _tableTiled.Controls)
                {
                    yield return c;
                }
            }
        }

        internal void SetSelectedTab(TabPage tp)
        {
            this._tabChannels.SelectedTab = tp;
            BringToFront();
        }

        /// <summary>
        /// Returns the model of the first channel control, in list order, whose model is not
        /// connected, or null when all are connected.
        /// </summary>
        internal CfmDeviceModel GetFreeModel()
        {
            foreach (var cc in _channelControls)
            {
                if (!cc.CfmChannel.CfmModel.Connected)
                {
                    return cc.CfmChannel.CfmModel;
                }
            }

            return null;
        }

        /// <summary>
        /// adds the new CfmChannel
        /// </summary>
        /// <param name="channel"></param>
        public void AddChannel(CfmChannel channel)
        {
            AddChannel(channel, false);
        }

        /// <summary>
        /// Several channels can share a model, so each model and registry handler is removed before
        /// it is added. That keeps the subscription count at one however many of the model's
        /// channels are added.
        /// </summary>
        public void AddChannel(CfmChannel channel, Boolean select)
        {
            channel.Registry.ProfileChanged -= OnProfileChanged;
            channel.Registry.ProfileChanged += OnProfileChanged;
            channel.CfmModel.LogStateChanged -= OnLogStateChanged;
            channel.CfmModel.LogStateChanged += OnLogStateChanged;
            channel.CfmModel.ConnectionStateChanged -= OnModelConnectionStateChanged;
            channel.CfmModel.ConnectionStateChanged += OnModelConnectionStateChanged;
            channel.CfmModel.Disposed -= OnModelDisposed;
            channel.CfmModel.Disposed += OnModelDisposed;
            channel.CfmModel.StatusPoll -= OnModelStatusPoll;
            channel.CfmModel.StatusPoll += OnModelStatusPoll;
            channel.Disposed -= OnChannelDisposed;
            channel.Disposed += OnChannelDisposed;

            Program.MakePretty(channel, false);
            // Trends 0, 1 and 2 feed the peak, horizontal-region and vertical-region drag
            // handlers, which can each send new tolerances to the device.
            channel.Trends[0].Dragged += OnDraggedPeakRegion;
            channel.Trends[1].Dragged += OnDraggedHRegion;
            channel.Trends[2].Dragged += OnDraggedVRegion;

            var cc = new ChannelControl(this, channel);
            cc.Translate(Program.RM, ResourceManager.CultureInfo);
            cc.Dock = DockStyle.Fill;
            // Keeps _channelControls in step with the tabs: disposing a tab page disposes its
            // control, which removes it here.
            cc.Disposed += (sender, e) => _channelControls.Remove(sender as ChannelControl);
            cc.RaiseEvent_ATCComplete += OnATCComplete; 
            cc.RaiseEvent_CancelATC += OnCancelATC;

            _channelControls.Add(cc);

            var tp = new TabPage();
            tp.ImageIndex = 0;
            tp.Controls.Add(cc);
            tp.Tag = cc;
            // Tab order is kept sorted by model Id and channel number; see InsertIntoTabs.
            InsertIntoTabs(tp);

            if (select)
            {
                _tabChannels.SelectedTab = tp;
            }

            SynchronizeTabNames();

            CfmOps.Synchronize(channel.CurveImage, CfmSettings.Instance);

            lock (_models)
            {
                if (!_models.Contains(channel.CfmModel))
                {
                    // Registered once per model so the model leaves _models when disposed.
                    // RemoveSelectedDevice and OnDisposed rely on this.
                    channel.CfmModel.Disposed += (sender, e) =>
                        {
                            lock (_models)
                            {
                                _models.Remove(sender as CfmDeviceModel);
                            }
                        };

                    _models.Add(channel.CfmModel);
                }
            }

            if (ChannelAdded != null) ChannelAdded(this, channel);

            if (ForceViewRegistry.Interop)
            {
                Interop.AddChannel(channel); 
            }
            else if (ForceViewRegistry.Interop2)
            {
                Interop2.AddChannel(channel);
            }
            Program.MdiParent.AddChannel(channel);
            Program.MdiParent.UpdateTaskLabels();
        }

        /// <summary>
        /// Cancels ATC on every channel control, not just the current one, so Learn can take over.
        /// </summary>
        private void CancelATC()
        {
            foreach (var cc in _channelControls)
            {
                cc.OnATCCancel(false);
            }
        }

        /// <summary>
        /// Resets each channel's ATC statistics with a null response, -1 and true, then hides the
        /// ATC controls and may produce the report.
        /// </summary>
        private void OnCancelATC(Boolean generateReport)
        {
            foreach (var cc in _channelControls)
            {
                cc.CfmChannel.ATCStatisticsUpdate((ICurveResponse)null, -1, true);
            }
            GenerateATCReport(generateReport);
        }

        private void OnATCComplete()
        {
            Activate();
            GenerateATCReport(true);
        }

        /// <summary>
        /// Each channel keeps SampleCount minus DeletedCount as its ATCSampleCount; 20 samples with
        /// 3 deleted leaves 17. The report gate uses the raw total, so deleted samples still count
        /// towards it.
        /// </summary>
        private void GenerateATCReport(Boolean generateReport)
        {
            //Compute the actual sample count
            int actualSamples = 0;
            foreach (ChannelControl cc in _channelControls)
            {
                if (cc.ATCControl != null)
                {
                    actualSamples += cc.ATCControl.SampleCount;
                    cc.ATCSampleCount = cc.ATCControl.SampleCount - cc.ATCControl.DeletedCount;
                    cc.ATCControlShow(false);
                }
            }

            //Generate the report only if there were any samples
            if (generateReport && actualSamples > 0)
            {
                
                // The work item only posts back to the UI thread. The modal report therefore opens
                // after the current handler has returned, and the log path is taken from the first
                // channel's model.
                ThreadPool.QueueUserWorkItem(a =>
                {
                    BeginInvoke((MethodInvoker)(() =>
                    {
                        using (ATCReportForm form = new ATCReportForm(_channelControls))
                        {
                            try
                            {
                                form.LogPath = _channelControls[0].CfmChannel.CfmModel.LogPath;
                                form.ShowDialog();
                            }
                            catch(Exception e)
                            {
                                MessageBox.Show(e.Message);
                            }
                        }
                    }));
                });
            }
        }
    
        /// <summary>
        /// Frees the model's log path in the shared Paths set so another model may log to that
        /// file.
        /// </summary>
        private void OnModelDisposed(object sender, EventArgs e)
        {
            CfmDeviceModel model = sender as CfmDeviceModel;
            Paths.Remove(model.LogPath);
        }

        /// <summary>
        /// Disposing the tab page disposes the ChannelControl, whose Disposed handler removes it
        /// from _channelControls. FindAll takes a copy first so the list can change during the
        /// loop.
        /// </summary>
        private void OnChannelDisposed(object sender, EventArgs e)
        {
            List<ChannelControl> tmp = _channelControls.FindAll(cc => cc.CfmChannel == sender);
            foreach(ChannelControl cc in tmp)
            {
                cc.Parent.Dispose();
            }        
        }

        /// <summary>
        /// Finds the insertion index that keeps tabs ordered by model Id, then by channel number,
        /// skipping the tiled tab. Example: tabs [Tiled, dev1 ch1, dev2 ch1] and a new dev1 ch2
        /// stop at index 2, before dev2. A channel with an equal number goes before the existing
        /// tab.
        /// </summary>
        private void InsertIntoTabs(TabPage tp)
        {
            Int32 i = 0;
            while (i < _tabChannels.TabCount)
            {
                TabPage t = _tabChannels.TabPages[i];
                if (t == _tpTiled)
                {
                    ++i;
                    continue;
                }

                ChannelControl cc = tp.Tag as ChannelControl;
                Int32 id = cc.CfmChannel.CfmModel.Id;
                ChannelControl ccx = t.Tag as ChannelControl;
                Int32 idx = ccx.CfmChannel.CfmModel.Id;
                if (id == idx)
                {
                    if (cc.CfmChannel.Number <= ccx.CfmChannel.Number)
                    {
                        break;
                    }
                    else
                    {
                        ++i;
                        continue;
                    }
                }
                else
                {
                    if (id > idx)
                    {
                        ++i;
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            if (i == _tabChannels.TabCount)
            {
                _tabChannels.TabPages.Add(tp);
            }
            else
            {
                _tabChannels.TabPages.Insert(i, tp);
            }
        }

        /// <summary>
        /// Only tabs tagged with a ChannelControl are renamed, so the tiled tab keeps its text.
        /// Each curve image is also invalidated so it repaints.
        /// </summary>
        internal void SynchronizeTabNames()
        {
            foreach (TabPage t in _tabChannels.TabPages)
            {
                ChannelControl cc = t.Tag as ChannelControl;
                if (cc != null)
                {
                    t.Text = Program.NameOf(cc.CfmChannel);
                    cc.CfmChannel.CurveImage.Invalidate();
                }
            }
        }

        #endregion

        #region Command Bar

        public void OnConfig(object sender, EventArgs e)
        {
            OnConfig(_currentChannel);
        }

        /// <summary>
        /// Does nothing while the settings form is visible. After authorization it disables Config,
        /// drops popups from topmost and enters the counter. It then reads settings on a worker
        /// thread and posts the modal dialog back to the UI thread. The dialog's zero-based index
        /// is Number - 1, so channel 2 opens index 1.
        /// </summary>
        internal void OnConfig(CfmChannel channel)
        {
            if (Program.SettingsForm.Visible) return;
            if (Program.CheckAuthorization(Program.User.Configuration))
            {
                _tsConfig.Enabled = false;
                Program.SetAllPopupsTopMost(false);
                _rc.Enter();

                ThreadPool.QueueUserWorkItem(a =>
                {
                    CfmDeviceModel model = channel.CfmModel;
                    ReadAllCurvesAndSettings(model, true);
                    BeginInvoke((MethodInvoker)(() =>
                    {
                        if (Program.SettingsForm.ShowDialog(model, channel.Number - 1) == DialogResult.OK)
                        {
                            // On OK the registry is saved, curves are repainted, settings are read
                            // again, and log trend targets are set from a cloned copy of the
                            // channel memory.
                            model.Registry.Save();

                            InvalidateCurveImage(channel);
                            ReadAllCurvesAndSettings(model, true);
                            UpdateTrendUnits(model);
                            ChannelMemory tclm = channel.Memory.Clone() as ChannelMemory;
                            channel.SetLogTrendTargets(tclm);
                            if (!channel.CurveImage.ShowHR && !channel.CurveImage.ShowVR)
                            {
                                _tsRegions.Enabled = !channel.Memory.ChannelSettings.BasicModeEnabled;
                            }
                            _tsProfileName.Text = String.Format("{0}:  {1}", Program.RM.GetString("DF_Profile"), this._currentChannel.ProfileName);
                        }
                        // Runs whether or not the dialog returned OK. The Exit pairs with the
                        // Enter before the work was queued.
                        Program.SetAllPopupsTopMost(true);
                        _tsConfig.Enabled = true;
                        _rc.Exit();
                    }));
                });
            }
            else
            {
                Program.SetAllPopupsTopMost(true);
                _tsConfig.Enabled = true;
            }
        }

        /// <summary>
        /// Finishes a configuration started through GetConfig. With isSave it refreshes curves and
        /// settings, and in every authorized case it restores popups and the Config button and
        /// exits the counter entry GetConfig took. The work is queued, then posted, so it runs
        /// later on the UI thread.
        /// </summary>
        internal void CloseConfig(Boolean isSave, CfmChannel channel)
        {
            if (Program.SettingsForm.Visible) return;
            if (Program.CheckAuthorization(Program.User.Configuration))
            {
                ThreadPool.QueueUserWorkItem(delegate(object a)
                {
                    BeginInvoke((MethodInvoker)(() =>
                    {
                        if (isSave)
                        {
                            CfmDeviceModel model = channel.CfmModel;
                            InvalidateCurveImage(channel);
                            ReadAllCurvesAndSettings(model, true);
                            UpdateTrendUnits(model);
                            ChannelMemory tclm = channel.Memory.Clone() as ChannelMemory;
                            channel.SetLogTrendTargets(tclm);
                            if (!channel.CurveImage.ShowHR && !channel.CurveImage.ShowVR)
                            {
                                _tsRegions.Enabled = !channel.Memory.ChannelSettings.BasicModeEnabled;
                            }
                            _tsProfileName.Text = String.Format("{0}:  {1}", Program.RM.GetString("DF_Profile"), this._currentChannel.ProfileName);
                        }
                        Program.SetAllPopupsTopMost(true);
                        _tsConfig.Enabled = true;
                        _rc.Exit();
                    }));
                });
            }
            else
            {
                Program.SetAllPopupsTopMost(true);
                _tsConfig.Enabled = true;
            }
        }

        /// <summary>
        /// Synchronous counterpart of OnConfig that returns an embedded settings control instead of
        /// showing the dialog. It reads settings on the calling thread. The caller must later call
        /// CloseConfig to release the counter and re-enable Config. Returns null while the settings
        /// form is visible or when not authorized.
        /// </summary>
        internal Control GetConfig(CfmChannel channel)
        {
            if (Program.SettingsForm.Visible) { return null; };
            if (Program.CheckAuthorization(Program.User.Configuration))
            {
                _tsConfig.Enabled = false;
                Program.SetAllPopupsTopMost(false);
                _rc.Enter();
                CfmDeviceModel model = channel.CfmModel;
                ReadAllCurvesAndSettings(model, true);
                return Program.SettingsForm.GetSettingControl(model, channel.Number - 1);
            }
            else
            {
                Program.SetAllPopupsTopMost(true);
                _tsConfig.Enabled = true;
                return null;
            }
        }

        /// <summary>
        /// A BatchValue above zero means an ATC run is active. The user must confirm with OK
        /// (Cancel is the default) before all channels' ATC is cancelled; otherwise nothing
        /// happens. In the tiled tab the request becomes Learn All Channels.
        /// </summary>
        private void OnLearnCurrentChannel(object sender, EventArgs e)
        {
            if (_currentChannel.BatchValue > 0)
            {
                string s1 = Program.RM.GetString("msg_StopATCProcess");
                string s2 = Program.RM.GetString("IO_InputTypeLearn");
                DialogResult result = MessageBox.Show(s1, s2, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    CancelATC();
                }
                else
                {
                    return;
                }
            }
            if (_tabChannels.SelectedTab == _tpTiled)
            {
                OnLearnAllChannels(sender, e);
            }
            else
            {
                if (Program.CheckAuthorization(Program.User.Learn))
                {
                    // Learn talks to the device, so it runs on a worker thread; the channel is
                    // read from the field when the work item runs.
                    ThreadPool.QueueUserWorkItem(a =>
                        _currentChannel.Learn()
                    );
                }
            }
        }

        /// <summary>
        /// Same ATC confirmation as the single-channel path, checked on the current channel only.
        /// All channels then learn one after another on a single worker thread.
        /// </summary>
        private void OnLearnAllChannels(object sender, EventArgs e)
        {
            if (_currentChannel.BatchValue > 0)
            {
                String s1 = Program.RM.GetString("msg_StopATCProcess");
                String s2 = Program.RM.GetString("IO_InputTypeLearn");
                DialogResult result = MessageBox.Show(s1, s2, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    CancelATC();
                }
                else
                {
                    return;
                }
            }
            if (Program.CheckAuthorization(Program.User.Learn))
            {
                ThreadPool.QueueUserWorkItem(a =>
                    {
                        foreach (var cc in _channelControls)
                        {
                            cc.CfmChannel.Learn();
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Returns false in the tiled tab. Tab-change notifications are detached while the model is
        /// disposed, so the handler never runs against the removed channel. It is run once by hand
        /// on the last tab afterwards.
        /// </summary>
        public Boolean RemoveSelectedDevice()
        {
            if (_tabChannels.SelectedTab == _tpTiled)
            {
                return false;
            }
            _tabChannels.SelectedIndexChanged -= OnTabChannelChanged;
            TabPage tp = _tabChannels.SelectedTab;
            (tp.Tag as ChannelControl).CfmChannel.CfmModel.Dispose();
            // The model's Disposed handler has already removed it from _models; an empty list
            // means this form has no device left.
            if (this._models.Count == 0)
            {
                Dispose();
            }
            else
            {
                _tabChannels.SelectedIndex = _tabChannels.TabCount - 1;
                OnTabChannelChanged(null, null);
                _tabChannels.SelectedIndexChanged += OnTabChannelChanged;
            }

            return true;
        }

        /// <summary>
        /// Starts a horizontal-region edit on the current channel's curve, which the Accept, Reset
        /// and Cancel buttons end.
        /// </summary>
        private void OnRegionH(object sender, EventArgs e)
        {
            if (!Program.CheckAuthorization(Program.User.Configuration)) return;
            this._currentChannel.CurveImage.ShowHR = true;
            this._currentChannel.CurveImage.ShowVR = false;
            AddRegionMenuItems();
        }

        private void OnRegionV(object sender, EventArgs e)
        {
            if(!Program.CheckAuthorization(Program.User.Configuration)) return;
            this._currentChannel.CurveImage.ShowHR = false;
            this._currentChannel.CurveImage.ShowVR = true;
            AddRegionMenuItems();
        }

        /// <summary>
        /// The clicked button is disabled first so a second click cannot send twice. For a
        /// horizontal edit, SumPeak fills HR values and Reg1Reg2 fills Reg2 values; other styles
        /// leave the clone unchanged. A vertical edit fills VR values. Edit mode is cleared on both
        /// paths.
        /// </summary>
        private void OnRegionAccept(object sender, EventArgs e)
        {
            (sender as Control).Enabled = false;
            RemoveRegionMenuItems();
            if (_currentChannel.Connected)
            {
                var cs = this._currentChannel.Memory.ChannelSettings.Clone();
                if (_currentChannel.CurveImage.ShowHR)
                {
                    if (_currentChannel.CfmModel.AnalysisStyle == AnalysisStyle.SumPeak)
                    {
                        CfmOps.FindHRValues(_currentChannel, cs);
                    }
                    else if (_currentChannel.CfmModel.AnalysisStyle == AnalysisStyle.Reg1Reg2)
                    {
                        CfmOps.FindReg2Values(_currentChannel, cs);
                    }
                }
                else
                {
                    CfmOps.FindVRValues(_currentChannel, cs);
                }

                // A manual tolerance change clears the loaded profile name and path, unless
                // ForceViewRegistry.IsUserCaltavik() returns true.
                ClearChannelProfileName(_currentChannel);

                BeginSendTolerances(cs);

                BeginInvoke((MethodInvoker)(() =>
                    {
                        InvalidateCurveImage(_currentChannel);
                    }
                ));
            }
            else
            {
                CfmMessages.NoConnection();
            }

            this._currentChannel.CurveImage.ShowHR = false;
            this._currentChannel.CurveImage.ShowVR = false;
        }

        /// <summary>
        /// Puts the learn curve kept in the curve's state back on the image, discarding region
        /// changes not yet accepted.
        /// </summary>
        private void OnRegionReset(object sender, EventArgs e)
        {
            CurveImageState clcs = _currentChannel.CurveImage.State as CurveImageState;
            _currentChannel.CurveImage.LearnCurve = clcs.LearnData.Curve;
            _currentChannel.CurveImage.Refresh();
        }

        private void OnRegionCancel(object sender, EventArgs e)
        {
            RemoveRegionMenuItems();
            _currentChannel.CurveImage.ShowHR = false;
            _currentChannel.CurveImage.ShowVR = false;
            _currentChannel.CurveImage.Invalidate();
        }

        /// <summary>
        /// Cancels any region edit first. It then collects the curve control of each tiled view and
        /// the counter control of every channel, and hands them to zoom mode with all models. The
        /// list capacity is only an estimate.
        /// </summary>
        private void OnZoom(object sender, EventArgs e)
        {
            OnRegionCancel(sender, e);
            List<Control> items = new List<Control>(_tableTiled.Controls.Count * 2);
            foreach (Control c in _tableTiled.Controls)
            {
                HorizontalContainer hc = c as HorizontalContainer;
                if (hc != null)
                {
                    items.Add(hc.CurveImage);
                }
                MiniView mv = c as MiniView;
                if (mv != null)
                {
                    items.Add(mv.MiniCurve);
                }
            }
            foreach (ChannelControl cc in _channelControls)
            {
                items.Add(cc.CounterControl);
            }
            Program.GoIntoZoomMode(this, Program.Models.ToArray(), items.ToArray());
        }

        private void OnOverlapMode(object sender, EventArgs e)
        {
            OverlapModeForm overlapModeForm = new OverlapModeForm(_currentChannel);
            overlapModeForm.StartPosition = FormStartPosition.CenterParent;
            overlapModeForm.Show();
        }

        private void OnProfileLoad(object sender, EventArgs e)
        {           
            OnProfileLoad(_currentChannel);
        }

        /// <summary>
        /// On OK the chosen path goes to the channel registry and its title becomes the channel's
        /// profile name. Regions is re-enabled only when settings are loaded and no region edit is
        /// active. Every model is then read again on a worker thread, with the _models lock held
        /// for the whole read.
        /// </summary>
        internal void OnProfileLoad(CfmChannel channel)
        {
            if (Program.CheckAuthorization(Program.User.Profiler))
            {   
                _tsProfile.Enabled = false;
                Program.SetAllPopupsTopMost(false);
                using (var f = new ProfileSelectForm(channel))
                {
                    f.StartPosition = FormStartPosition.CenterParent;
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        channel.Registry.ProfilePath = f.GetProfilePath();
                        var profileName = f.GetProfileFileTitle();                      
                        channel.ProfileName = profileName;
                        _tsProfileName.Text = String.Format("{0}:  {1}", Program.RM.GetString("DF_Profile"), profileName);
                    }
                }
                Program.SetAllPopupsTopMost(true);
                _tsProfile.Enabled = true;
                if (channel.Memory.ChannelSettings != null && !channel.CurveImage.ShowHR && !channel.CurveImage.ShowVR)
                {
                    _tsRegions.Enabled = !channel.Memory.ChannelSettings.BasicModeEnabled;
                }

                ThreadPool.QueueUserWorkItem(a =>
                    {
                        lock(_models)
                        {
                            foreach (CfmDeviceModel model in _models)
                            {
                                ReadAllCurvesAndSettings(model, true);
                            }
                        }
                    }
                );
            }
        }

        /// <summary>
        /// The button stays disabled while the name is edited, so the editor cannot be opened
        /// twice.
        /// </summary>
        private void OnEditName(object sender, EventArgs e)
        {
            if (Program.CheckAuthorization(Program.User.Connection))
            {
                _tsName.Enabled = false;
                Program.EditName(_currentChannel);
                _tsName.Enabled = true;
            }
        }

        private void _tbPopupMode_Click(object sender, EventArgs e)
        {
            Program.MdiParent.PerformPopup();
        }
        #endregion

        #region Component Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripLabel _tsTransmit;
        private System.Windows.Forms.ToolStripLabel _tsReceive;
        private System.Windows.Forms.TabControl _tabChannels;
        private System.Windows.Forms.ToolStripDropDownButton _tsComm;
        private System.Windows.Forms.ToolStripProgressBar _tsProgressBar;
        private System.Windows.Forms.ToolStripButton _tsConfig;
        private System.Windows.Forms.TabPage _tpTiled;
        private System.Windows.Forms.ToolStrip _toolStripMain;
        private System.Windows.Forms.ToolStripDropDownButton _tsRegions;
        private System.Windows.Forms.ToolStripMenuItem _tsRegionsH;
        private System.Windows.Forms.ToolStripMenuItem _tsRegionsV;
        private System.Windows.Forms.ToolStripButton _tsZoom;
        private System.Windows.Forms.ToolStripStatusLabel _tsStatusLabel;
        private System.Windows.Forms.ToolStripContainer _toolStripContainer;
        private System.Windows.Forms.ToolStripLabel _tsLogStatus;
        private System.Windows.Forms.ToolStripButton _tsOverlap;
        private System.Windows.Forms.ToolStripSplitButton _tsLearn;
        private System.Windows.Forms.ToolStripMenuItem _tsLearnAllChannels;
        private System.Windows.Forms.FlowLayoutPanel _tableTiled;
        private System.Windows.Forms.ToolStripStatusLabel _tsConnectionStatus;
        private System.Windows.Forms.ToolStripButton _tsProfile;
        private System.Windows.Forms.ToolStripButton _tsName;
        private System.Windows.Forms.ToolStripButton _tbPopupMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel _tsProfileName;

        /// <summary>
        /// Releases designer components only; channels, models and timers are released in
        /// OnDisposed.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the tiled tab and its flow panel, a status strip, the bottom strip with
        /// indicators and progress, and the left command toolbar. The command toolbar starts hidden
        /// and appears once a model connects. Double-clicking the bottom strip is wired to
        /// OnSecretOptions.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.StatusStrip statusStrip;
            System.Windows.Forms.ToolStrip toolStrip2;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
            System.Windows.Forms.ImageList imageList;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceForm));
            this._tsConnectionStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this._tsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._tsTransmit = new System.Windows.Forms.ToolStripLabel();
            this._tsReceive = new System.Windows.Forms.ToolStripLabel();
            this._tsComm = new System.Windows.Forms.ToolStripDropDownButton();
            this._tsProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this._tsLogStatus = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._tsProfileName = new System.Windows.Forms.ToolStripLabel();
            this._toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this._tabChannels = new System.Windows.Forms.TabControl();
            this._tpTiled = new System.Windows.Forms.TabPage();
            this._tableTiled = new System.Windows.Forms.FlowLayoutPanel();
            this._toolStripMain = new System.Windows.Forms.ToolStrip();
            this._tsLearn = new System.Windows.Forms.ToolStripSplitButton();
            this._tsLearnAllChannels = new System.Windows.Forms.ToolStripMenuItem();
            this._tsRegions = new System.Windows.Forms.ToolStripDropDownButton();
            this._tsRegionsH = new System.Windows.Forms.ToolStripMenuItem();
            this._tsRegionsV = new System.Windows.Forms.ToolStripMenuItem();
            this._tsProfile = new System.Windows.Forms.ToolStripButton();
            this._tsZoom = new System.Windows.Forms.ToolStripButton();
            this._tsConfig = new System.Windows.Forms.ToolStripButton();
            this._tsOverlap = new System.Windows.Forms.ToolStripButton();
            this._tsName = new System.Windows.Forms.ToolStripButton();
            this._tbPopupMode = new System.Windows.Forms.ToolStripButton();
            statusStrip = new System.Windows.Forms.StatusStrip();
            toolStrip2 = new System.Windows.Forms.ToolStrip();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            imageList = new System.Windows.Forms.ImageList(this.components);
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            statusStrip.SuspendLayout();
            toolStrip2.SuspendLayout();
            this._toolStripContainer.BottomToolStripPanel.SuspendLayout();
            this._toolStripContainer.ContentPanel.SuspendLayout();
            this._toolStripContainer.LeftToolStripPanel.SuspendLayout();
            this._toolStripContainer.SuspendLayout();
            this._tabChannels.SuspendLayout();
            this._tpTiled.SuspendLayout();
            this._toolStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            statusStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsConnectionStatus,
            this._tsStatusLabel});
            statusStrip.Location = new System.Drawing.Point(0, 0);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new System.Drawing.Size(796, 22);
            statusStrip.TabIndex = 1;
            // 
            // _tsConnectionStatus
            // 
            this._tsConnectionStatus.Name = "_tsConnectionStatus";
            this._tsConnectionStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // _tsStatusLabel
            // 
            this._tsStatusLabel.Name = "_tsStatusLabel";
            this._tsStatusLabel.Size = new System.Drawing.Size(781, 17);
            this._tsStatusLabel.Spring = true;
            // 
            // toolStrip2
            // 
            toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsTransmit,
            this._tsReceive,
            toolStripSeparator1,
            this._tsComm,
            this._tsProgressBar,
            toolStripSeparator3,
            this._tsLogStatus,
            this.toolStripSeparator2,
            this._tsProfileName});
            toolStrip2.Location = new System.Drawing.Point(0, 0);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.Size = new System.Drawing.Size(796, 25);
            toolStrip2.Stretch = true;
            toolStrip2.TabIndex = 0;
            toolStrip2.DoubleClick += OnSecretOptions;
            // 
            // _tsTransmit
            // 
            this._tsTransmit.Image = global::ForceView.Properties.Resources.bullet_white;
            this._tsTransmit.Name = "_tsTransmit";
            this._tsTransmit.Size = new System.Drawing.Size(70, 22);
            this._tsTransmit.Text = "Transmit";
            // 
            // _tsReceive
            // 
            this._tsReceive.Image = global::ForceView.Properties.Resources.bullet_white;
            this._tsReceive.Name = "_tsReceive";
            this._tsReceive.Size = new System.Drawing.Size(63, 22);
            this._tsReceive.Text = "Receive";
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _tsComm
            // 
            this._tsComm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsComm.Name = "_tsComm";
            this._tsComm.Size = new System.Drawing.Size(82, 22);
            this._tsComm.Text = "Connection";
            // 
            // _tsProgressBar
            // 
            this._tsProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._tsProgressBar.Name = "_tsProgressBar";
            this._tsProgressBar.Size = new System.Drawing.Size(200, 22);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // _tsLogStatus
            // 
            this._tsLogStatus.Image = global::ForceView.Properties.Resources.book;
            this._tsLogStatus.Name = "_tsLogStatus";
            this._tsLogStatus.Size = new System.Drawing.Size(90, 22);
            this._tsLogStatus.Text = "Logging: Off";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // _tsProfileName
            // 
            this._tsProfileName.Image = global::ForceView.Properties.Resources.table_multiple;
            this._tsProfileName.Name = "_tsProfileName";
            this._tsProfileName.Size = new System.Drawing.Size(60, 22);
            this._tsProfileName.Text = "Profile:";
            // 
            // imageList
            // 
            imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            imageList.TransparentColor = System.Drawing.Color.Transparent;
            imageList.Images.SetKeyName(0, "drive.png");
            imageList.Images.SetKeyName(1, "film.png");
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(86, 6);
            // 
            // _toolStripContainer
            // 
            // 
            // _toolStripContainer.BottomToolStripPanel
            // 
            this._toolStripContainer.BottomToolStripPanel.Controls.Add(toolStrip2);
            // 
            // _toolStripContainer.ContentPanel
            // 
            this._toolStripContainer.ContentPanel.Controls.Add(this._tabChannels);
            this._toolStripContainer.ContentPanel.Size = new System.Drawing.Size(708, 504);
            this._toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // _toolStripContainer.LeftToolStripPanel
            // 
            this._toolStripContainer.LeftToolStripPanel.Controls.Add(this._toolStripMain);
            this._toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this._toolStripContainer.Name = "_toolStripContainer";
            this._toolStripContainer.Size = new System.Drawing.Size(796, 576);
            this._toolStripContainer.TabIndex = 5;
            this._toolStripContainer.Text = "toolStripContainer1";
            // 
            // _tabChannels
            // 
            this._tabChannels.Controls.Add(this._tpTiled);
            this._tabChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabChannels.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold);
            this._tabChannels.HotTrack = true;
            this._tabChannels.ImageList = imageList;
            this._tabChannels.Location = new System.Drawing.Point(0, 0);
            this._tabChannels.Margin = new System.Windows.Forms.Padding(0);
            this._tabChannels.Multiline = true;
            this._tabChannels.Name = "_tabChannels";
            this._tabChannels.SelectedIndex = 0;
            this._tabChannels.Size = new System.Drawing.Size(708, 504);
            this._tabChannels.TabIndex = 6;
            this._tabChannels.SelectedIndexChanged += new System.EventHandler(this.OnTabChannelChanged);
            // 
            // _tpTiled
            // 
            this._tpTiled.BackColor = System.Drawing.Color.Transparent;
            this._tpTiled.Controls.Add(this._tableTiled);
            this._tpTiled.ImageIndex = 1;
            this._tpTiled.Location = new System.Drawing.Point(4, 27);
            this._tpTiled.Margin = new System.Windows.Forms.Padding(0);
            this._tpTiled.Name = "_tpTiled";
            this._tpTiled.Size = new System.Drawing.Size(700, 473);
            this._tpTiled.TabIndex = 0;
            this._tpTiled.Text = "Tiled";
            // 
            // _tableTiled
            // 
            this._tableTiled.BackColor = System.Drawing.Color.Transparent;
            this._tableTiled.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableTiled.Location = new System.Drawing.Point(0, 0);
            this._tableTiled.Margin = new System.Windows.Forms.Padding(0);
            this._tableTiled.Name = "_tableTiled";
            this._tableTiled.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this._tableTiled.Size = new System.Drawing.Size(700, 473);
            this._tableTiled.TabIndex = 0;
            // 
            // _toolStripMain
            // 
            this._toolStripMain.Dock = System.Windows.Forms.DockStyle.None;
            this._toolStripMain.Font = new System.Drawing.Font("Trebuchet MS", 8F);
            this._toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsLearn,
            this._tsRegions,
            this._tsProfile,
            this._tsZoom,
            this._tsConfig,
            this._tsOverlap,
            toolStripSeparator5,
            this._tsName,
            this._tbPopupMode});
            this._toolStripMain.Location = new System.Drawing.Point(0, 0);
            this._toolStripMain.Name = "_toolStripMain";
            this._toolStripMain.Size = new System.Drawing.Size(88, 504);
            this._toolStripMain.Stretch = true;
            this._toolStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this._toolStripMain.TabIndex = 0;
            this._toolStripMain.Visible = false;
            // 
            // _tsLearn
            // 
            this._tsLearn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsLearnAllChannels});
            this._tsLearn.Image = global::ForceView.Properties.Resources.user_learn;
            this._tsLearn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._tsLearn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsLearn.Name = "_tsLearn";
            this._tsLearn.Size = new System.Drawing.Size(86, 20);
            this._tsLearn.Text = "Learn";
            this._tsLearn.ButtonClick += new System.EventHandler(this.OnLearnCurrentChannel);
            // 
            // _tsLearnAllChannels
            // 
            this._tsLearnAllChannels.Name = "_tsLearnAllChannels";
            this._tsLearnAllChannels.Size = new System.Drawing.Size(133, 22);
            this._tsLearnAllChannels.Text = "All Channels";
            this._tsLearnAllChannels.Click += new System.EventHandler(this.OnLearnAllChannels);
            // 
            // _tsRegions
            // 
            this._tsRegions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsRegionsH,
            this._tsRegionsV});
            this._tsRegions.Image = global::ForceView.Properties.Resources.layers;
            this._tsRegions.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._tsRegions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsRegions.Name = "_tsRegions";
            this._tsRegions.Size = new System.Drawing.Size(86, 20);
            this._tsRegions.Text = "Regions";
            // 
            // _tsRegionsH
            // 
            this._tsRegionsH.Image = global::ForceView.Properties.Resources.wrench;
            this._tsRegionsH.Name = "_tsRegionsH";
            this._tsRegionsH.Size = new System.Drawing.Size(164, 22);
            this._tsRegionsH.Text = "Horizontal Region";
            this._tsRegionsH.Click += new System.EventHandler(this.OnRegionH);
            // 
            // _tsRegionsV
            // 
            this._tsRegionsV.Image = global::ForceView.Properties.Resources.wrench;
            this._tsRegionsV.Name = "_tsRegionsV";
            this._tsRegionsV.Size = new System.Drawing.Size(164, 22);
            this._tsRegionsV.Text = "Vertical Region";
            this._tsRegionsV.Click += new System.EventHandler(this.OnRegionV);
            // 
            // _tsProfile
            // 
            this._tsProfile.Image = global::ForceView.Properties.Resources.folder;
            this._tsProfile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._tsProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsProfile.Name = "_tsProfile";
            this._tsProfile.Size = new System.Drawing.Size(86, 20);
            this._tsProfile.Text = "Profile";
            this._tsProfile.Click += new System.EventHandler(this.OnProfileLoad);
            // 
            // _tsZoom
            // 
            this._tsZoom.Image = global::ForceView.Properties.Resources.magnifier;
            this._tsZoom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._tsZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsZoom.Name = "_tsZoom";
            this._tsZoom.Size = new System.Drawing.Size(86, 20);
            this._tsZoom.Text = "Zoom";
            this._tsZoom.Click += new System.EventHandler(this.OnZoom);
            // 
            // _tsConfig
            // 
            this._tsConfig.Image = global::ForceView.Properties.Resources.wrench_orange;
            this._tsConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._tsConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsConfig.Name = "_tsConfig";
            this._tsConfig.Size = new System.Drawing.Size(86, 20);
            this._tsConfig.Text = "Config";
            this._tsConfig.Click += new System.EventHandler(this.OnConfig);
            // 
            // _tsOverlap
            // 
            this._tsOverlap.Image = global::ForceView.Properties.Resources.chart_curve;
            this._tsOverlap.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._tsOverlap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsOverlap.Name = "_tsOverlap";
            this._tsOverlap.Size = new System.Drawing.Size(86, 20);
            this._tsOverlap.Text = "Overlap";
            this._tsOverlap.Click += new System.EventHandler(this.OnOverlapMode);
            // 
            // _tsName
            // 
            this._tsName.Image = global::ForceView.Properties.Resources.script_edit;
            this._tsName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._tsName.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._tsName.Name = "_tsName";
            this._tsName.Size = new System.Drawing.Size(86, 20);
            this._tsName.Text = "Name";
            this._tsName.Click += new System.EventHandler(this.OnEditName);
            // 
            // _tbPopupMode
            // 
            this._tbPopupMode.Image = global::ForceView.Properties.Resources.application_put;
            this._tbPopupMode.ImageTransparentColor = System.Drawing.Color.Black;
            this._tbPopupMode.Name = "_tbPopupMode";
            this._tbPopupMode.Size = new System.Drawing.Size(86, 20);
            this._tbPopupMode.Text = "Popup Mode";
            this._tbPopupMode.Click += new System.EventHandler(this._tbPopupMode_Click);
            // 
            // DeviceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 576);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this._toolStripContainer, statusStrip });
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "DeviceForm";
            this.Text = "CFM";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            this._toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this._toolStripContainer.BottomToolStripPanel.PerformLayout();
            this._toolStripContainer.ContentPanel.ResumeLayout(false);
            this._toolStripContainer.LeftToolStripPanel.ResumeLayout(false);
            this._toolStripContainer.LeftToolStripPanel.PerformLayout();
            this._toolStripContainer.ResumeLayout(false);
            this._toolStripContainer.PerformLayout();
            this._tabChannels.ResumeLayout(false);
            this._tpTiled.ResumeLayout(false);
            this._toolStripMain.ResumeLayout(false);
            this._toolStripMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Helpers

        /// <summary>
        /// Takes a fraction from 0 to 1 and clamps values above 1. For example 3 of 8 steps gives
        /// 0.375, which becomes 37. Calls from other threads are posted to the UI thread.
        /// </summary>
        private void SetProgress(Double percent)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action<Double>)SetProgress, percent);
            }
            else
            {
                if (percent > 1) percent = 1.0;
                _tsProgressBar.Value = (Int32)(percent * 100.0);
            }
        }

        /// <summary>
        /// Writes one friendly CSV per channel of the current model, named after the chosen file
        /// with the extension removed and the channel index added. Choosing C:\x\Dev.csv writes
        /// Dev(0).csv, Dev(1).csv and so on. The dialog starts in a Temp folder under the temp
        /// path, created if missing.
        /// </summary>
        internal void ExportSettings()
        {
            Boolean hasSaved = false;
            try
            {
                if (CurrentModel == null || CurrentModel.Channels.Count == 0) return;
                Program.SaveFileDialog.DefaultExt = "csv";
                Program.SaveFileDialog.FileName = Program.NameOf(CurrentChannel);
                string systemDirectory = Path.GetTempPath();
                string temp = Path.Combine(systemDirectory, "Temp");
                Directory.CreateDirectory(temp);
                Program.SaveFileDialog.InitialDirectory = temp;
                if (Program.SaveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    hasSaved = true;

                    string filePath = Program.SaveFileDialog.FileName;
                    string ext = Path.GetExtension(filePath);
                    string basePath = filePath.Replace(ext, "");

                    Int32 ix = 0;
                    IDeviceSettings deviceSettings = CurrentModel.Memory.DeviceSettings;
                    InputSettingsResponse[] inputSettings = CurrentModel.Memory.InputSettings;
                    OutputSettingsResponse[] outputSettings = CurrentModel.Memory.OutputSettings;
                    InterfaceInfoResponse interfaceInfo = CurrentModel.Memory.InterfaceInfo;
                    CfmType cfmType = CurrentModel.CfmType;
                    if (CurrentModel.IsBoardID_CFM1000)
                    {
                        cfmType = CfmType.Cfm1000;
                    }

                    foreach (CfmChannel channel in CurrentModel.Channels)
                    {
                        string chan_path = basePath + String.Format("({0}).csv", ix);
                        IChannelSettings channelSettings = channel.Memory.ChannelSettings;
                        ICurveResponse runData = channel.Memory.RunCurve;
                        ICalibrationSettings calibrationSettings = channel.Memory.CalibrationSettings;
                        String name = Program.NameOf(channel);
                        Exception exc;
                        CfmFiles.SaveToFriendlyFormat(chan_path,
                            channel.ProfileName,
                            Program.AssemblyInfo.Version,
                            name,
                            runData,
                            channelSettings, deviceSettings, inputSettings, outputSettings,
                            calibrationSettings, interfaceInfo, "", out exc);

                        // A failure on one channel shows a warning and moves on to the next; the
                        // saved message still appears after the loop.
                        if (exc != null)
                        {
                            hasSaved = false;
                            CfmMessages.ExceptionError(exc, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        ++ix;
                    }

                    CfmMessages.SettingsSaved();
                }
            }
            catch (Exception e)
            {
                CfmMessages.ExceptionError(e, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A manual tolerance change detaches the channel from its loaded profile by clearing both
        /// the name and the registry path.
        /// </summary>
        private void ClearChannelProfileName(CfmChannel cfmChannel)
        {
            if (!ForceViewRegistry.IsUserCaltavik())
            {
                cfmChannel.ProfileName = "";
                cfmChannel.Registry.ProfilePath = "";
            }
        }

        /// <summary>
        /// Cancel starts true so the drag reverts unless the user is authorized, CfmOps returns new
        /// settings and the user agrees to the change. s1 and s2 are the texts shown in that
        /// prompt. Only then are tolerances sent and the profile name cleared.
        /// </summary>
        private void OnDraggedPeakRegion(Object o, Talrenix.Imaging.DragEventArgs e)
        {
            e.Cancel = true;

            if (Program.CheckAuthorization(Program.User.SPCGrossAdj || Program.User.Configuration))
            {
                String s1;
                String s2;
                IChannelSettings cs;
                CfmOps.GetDraggedPeakNumbers(_currentChannel, e, out s1, out s2, out cs);

                if (cs != null && CfmMessages.UpdateToleranceTo(s1, s2) == DialogResult.Yes)
                {
                    BeginSendTolerances(cs);
                    ClearChannelProfileName(_currentChannel);
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Same flow as the peak drag, using the horizontal-region numbers.
        /// </summary>
        private void OnDraggedHRegion(Object o, Talrenix.Imaging.DragEventArgs e)
        {
            e.Cancel = true;

            if (Program.CheckAuthorization(Program.User.SPCGrossAdj || Program.User.Configuration))
            {
                String s1;
                String s2;
                IChannelSettings cs;
                CfmOps.GetDraggedHRNumbers(_currentChannel, e, out s1, out s2, out cs);

                if (cs != null && CfmMessages.UpdateToleranceTo(s1, s2) == DialogResult.Yes)
                {
                    BeginSendTolerances(cs);
                    ClearChannelProfileName(_currentChannel);
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// Same flow as the peak drag, using the vertical-region numbers.
        /// </summary>
        private void OnDraggedVRegion(Object o, Talrenix.Imaging.DragEventArgs e)
        {
            e.Cancel = true;

            if (Program.CheckAuthorization(Program.User.SPCGrossAdj || Program.User.Configuration))
            {
                String s1;
                String s2;
                IChannelSettings cs;
                CfmOps.GetDraggedVRNumbers(_currentChannel, e, out s1, out s2, out cs);

                if (cs != null && CfmMessages.UpdateToleranceTo(s1, s2) == DialogResult.Yes)
                {
                    BeginSendTolerances(cs);
                    ClearChannelProfileName(_currentChannel);
                    e.Cancel = false;
                }
            }
        }

        /// <summary>
        /// The device write runs on a worker thread. CurrentModel and _currentChannel are read when
        /// the work item runs, not when it is queued. Only a successful write re-reads the channel
        /// settings and shows the status text.
        /// </summary>
        private void BeginSendTolerances(IChannelSettings cs)
        {
            ThreadPool.QueueUserWorkItem(a =>
            {
                if (CurrentModel.Write(cs))
                {
                    _currentChannel.ReadChannelSettings();
                    NotifyStatus(Program.RM.GetString("msg_ToleranceUpdated"));
                }
            });
        }

        /// <summary>
        /// Places Accept, Reset and Cancel at positions 1 to 3 on the curve image, so they sit 50,
        /// 100 and 150 px from the top. Regions is disabled during the edit, and the curve is reset
        /// to its learn state.
        /// </summary>
        private void AddRegionMenuItems()
        {
            Button regionOk = GenerateRegionButton(CfmOps.RM.GetString("DF_RegionsAccept"), _imgtick, 1);
            Button regionReset = GenerateRegionButton(CfmOps.RM.GetString("DF_RegionsReset"), _imgrefresh, 2);
            Button regionCancel = GenerateRegionButton(CfmOps.RM.GetString("CP_Cancel"), _imgcross, 3);

            CurveImageState clcs = _currentChannel.CurveImage.State as CurveImageState;
            regionOk.Parent = _currentChannel.CurveImage;
            regionOk.Click += OnRegionAccept;
            regionOk.Font = new Font(clcs.Fonts.Tolerance, FontStyle.Regular);

            regionReset.Parent = _currentChannel.CurveImage;
            regionReset.Click += OnRegionReset;
            regionReset.Font = new Font(clcs.Fonts.Tolerance, FontStyle.Regular);

            regionCancel.Parent = _currentChannel.CurveImage;
            regionCancel.Click += OnRegionCancel;
            regionCancel.Font = new Font(clcs.Fonts.Tolerance, FontStyle.Regular);

            _tsRegions.Enabled = false;
            OnRegionReset(null, null);

            OnLogStateChanged(null, CurrentModel.State.LogState);
        }

        /// <summary>
        /// Buttons are collected before any are disposed, because disposal removes them from the
        /// collection being walked. The array of three assumes at most three Button children,
        /// matching AddRegionMenuItems. Regions is re-enabled unless basic mode is known to be on.
        /// </summary>
        private void RemoveRegionMenuItems()
        {
            Control[] controls = new Control[3];
            Int32 i = 0;
            foreach (Control c in _currentChannel.CurveImage.Controls)
            {
                if (c is Button)
                {
                    controls[i++] = c;
                }
            }
            for (i = 0; i < controls.Length; ++i)
            {
                if (controls[i] != null)
                {
                    controls[i].Dispose();
                }
            }

            OnLogStateChanged(null, CurrentModel.State.LogState);
            _tsRegions.Enabled = _currentChannel.Memory.ChannelSettings?.BasicModeEnabled != true;
            i = _currentChannel.Number - 1;
        }

        /// <summary>
        /// The value held in height becomes the button width: one fifth of the curve width,
        /// rounded. An 812 px curve gives a 162 px button at x = 812 − 162 − 30 = 620. The button
        /// is anchored top-right so it follows resizes.
        /// </summary>
        private Button GenerateRegionButton(String text, Image img, Int32 number)
        {
            Button b = new Button();
            b.Text = text;
            b.TextAlign = ContentAlignment.MiddleRight;
            b.TextImageRelation = TextImageRelation.ImageBeforeText;
            b.Image = img;

            Int32 height = (Int32)(_currentChannel.CurveImage.Width / 5.0f + 0.5f);
            CurveImageState clcs = _currentChannel.CurveImage.State as CurveImageState;
            b.Size = new Size(height, 40);
            b.Location = new Point(_currentChannel.CurveImage.Width - b.Width - 30, number*50);
            b.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            return b;
        }

        /// <summary>
        /// Selects the tab of the channel the expanded MiniView shows; the first match wins.
        /// </summary>
        internal void OnMiniViewExpanded(Object sender, EventArgs e)
        {
            MiniView mv = sender as MiniView;
            foreach(ChannelControl cc in _channelControls)
            {
                if(mv.CfmChannel == cc.CfmChannel)
                {
                    SetSelectedTab(cc.Parent as TabPage);
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the model registry's range units to every trend of every channel and repaints
        /// them.
        /// </summary>
        private void UpdateTrendUnits(CfmDeviceModel model)
        {
            for (Int32 i = 0; i < model.ChannelCount; i++)
            {
                var channel = model.Channels[i];
                foreach (var t in channel.Trends)
                {
                    t.RangeUnits = channel.CfmModel.Registry.RangeUnits;
                    t.Invalidate();
                }
            }
        }

        /// <summary>
        /// Copies the learn and run curves from channel memory to the image and repaints it. The
        /// learn curve then goes to every MiniView in the program, not only this channel's.
        /// </summary>
        private void InvalidateCurveImage(CfmChannel channel)
        {
            channel.CurveImage.LearnCurve = channel.Memory.LearnCurve;
            channel.CurveImage.RunCurve = channel.Memory.RunCurve;
            channel.CurveImage.Invalidate();
            foreach (var mv in Program.Miniviews)
            {
                mv.OnObjectParsed(this, channel.CurveImage.LearnCurve);
            }
        }

        /// <summary>
        /// The gross-change limit binds only users who may gross-adjust but lack configuration
        /// rights. Users with configuration rights drag trends without it.
        /// </summary>
        public void SetTrendDraggingLimits()
        {
            if (CurrentModel == null) return;
            for (Int32 i = 0; i < this.CurrentModel.ChannelCount; ++i)
            {
                CfmChannel channel = this.CurrentModel.Channels[i];
                foreach (TrendGraph t in channel.Trends)
                {
                    t.GrossChgLimit = Program.Settings.UserGrossChgLimits;
                    t.UseGrossChgLimit = Program.User.SPCGrossAdj && !Program.User.Configuration;
                }
            }
        }

        /// <summary>
        /// Reloads saved settings before applying them. A saved placement of None is treated as
        /// Left.
        /// </summary>
        private void LoadSettings()
        {
            global::ForceView.Properties.Settings.Default.Reload();
            WindowState = Program.Settings.WindowState;
            switch (Program.Settings.ToolBarParent)
            {
                case AnchorStyles.None:
                case AnchorStyles.Left:
                    _toolStripMain.Parent = _toolStripContainer.LeftToolStripPanel;
                    break;
                case AnchorStyles.Right:
                    _toolStripMain.Parent = _toolStripContainer.RightToolStripPanel;
                    break;
                case AnchorStyles.Top:
                    _toolStripMain.Parent = _toolStripContainer.TopToolStripPanel;
                    break;
                case AnchorStyles.Bottom:
                    _toolStripMain.Parent = _toolStripContainer.BottomToolStripPanel;
                    break;
            }
        }

        /// <summary>
        /// Mirrors LoadSettings; any parent other than top, bottom or right is saved as Left.
        /// </summary>
        private void SaveSettings()
        {
            Control parent = _toolStripMain.Parent;
            if (parent == _toolStripContainer.TopToolStripPanel)
            {
                Program.Settings.ToolBarParent = AnchorStyles.Top;
            }
            else if (parent == _toolStripContainer.BottomToolStripPanel)
            {
                Program.Settings.ToolBarParent = AnchorStyles.Bottom;
            }
            else if (parent == _toolStripContainer.RightToolStripPanel)
            {
                Program.Settings.ToolBarParent = AnchorStyles.Right;
            }
            else
            {
                Program.Settings.ToolBarParent = AnchorStyles.Left;
            }
            Program.Settings.WindowState = WindowState;
            Program.Settings.Save();
        }

        /// <summary>
        /// In multi-channel mode the title starts with a mode prefix; otherwise it is reset. Ids of
        /// 255 or more replace the whole title with a fixed prefix and the device serial number.
        /// The serial is read from the device only when it is not cached. Other ids give "Device Id
        /// : Channel N" plus the IP address, COM port or USB serial when connected.
        /// </summary>
        private void UpdateText()
        {
            CfmDeviceModel model = CurrentModel;
            if (Program.Settings.MultiChannel)
            {
                Text = Program.RM.GetString("DF_MultiChannelMode") + " | ";
            }
            else
            {
                ResetText();
            }

            StringBuilder sb = new StringBuilder();
            if (model.Id >= 255)
            {
                Text = "QPM Client CFM ";
                IDeviceInfo deviceInfo = null;
                if (model.Memory.DeviceInfo != null)
                {
                    deviceInfo = model.Memory.DeviceInfo.DeviceInfo;
                }
                if (deviceInfo == null)
                {
                    deviceInfo = model.ReadDeviceInfo();
                }
                if (deviceInfo != null)
                {
                    sb.Append(deviceInfo.SerialNumber);
                }
            }
            else
            {
                sb.Append(Program.RM.GetString("DF_Device"));
                sb.Append(" ");
                sb.Append(model.Id);
                sb.Append(" : ");
                sb.Append(Program.RM.GetString("LV_Channel"));
                sb.Append(" ");
                sb.Append(_currentChannel.Number);
                ConnectEventArgs cea = model.ConnectionArgs;
                if (cea != null)
                {
                    sb.Append(" : ");
                    switch (cea.ConnectionType)
                    {
                        case ConnectionType.Ethernet:
                            sb.Append(cea.ConnectionInfo.IPAddress.ToString());
                            break;
                        case ConnectionType.Serial:
                            sb.Append(cea.ConnectionInfo.ComPort);
                            break;
                        case ConnectionType.USB:
                            sb.Append(cea.ConnectionInfo.UsbSerialNumber);
                            break;
                    }
                }
            }
            Text = Text + sb.ToString();
        }

        #endregion

        #region Logging

        /// <summary>
        /// Paths.Add fails when another model already logs to the file, which shows a message. An
        /// existing file is deleted before logging starts, and only the current model's channel
        /// controls enter log mode.
        /// </summary>
        internal void OnLogNew(object sender, EventArgs e)
        {
            Program.SaveFileDialog.Filter = "ForceView Database|*.fvdb";
            Program.SaveFileDialog.FileName = "";
            if (!string.IsNullOrEmpty(Program.Settings.PreviousLogPath))
            {
                Program.SaveFileDialog.InitialDirectory = Program.Settings.PreviousLogPath;
            }
            if (Program.SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                String filePath = Program.SaveFileDialog.FileName;
                if (Paths.Add(filePath))
                {
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
               
                    CurrentModel.LogStart(filePath);
                    Program.Settings.PreviousLogPath = filePath;

                    foreach (ChannelControl cc in _channelControls)
                    {
                        if (cc.CfmChannel.CfmModel == CurrentModel)
                        {
                            cc.StartLogMode();
                        }
                    }
                }
                else
                {
                    CfmMessages.PathAlreadyInUse();
                }
            }
        }

        /// <summary>
        /// A chosen file without ".fvdb" in its name is read as an old log. Its ".cfmlog" or ".mdb"
        /// part is replaced with ".fvdb", any existing target is deleted, and the entries are
        /// written there before appending.
        /// </summary>
        internal void OnLogAppend(object sender, EventArgs e)
        {
            Program.OpenFileDialog.Filter = "ForceView Database|*.fvdb";
            Program.OpenFileDialog.FileName = "";
            if (!string.IsNullOrEmpty(Program.Settings.PreviousLogPath))
            {
                Program.OpenFileDialog.InitialDirectory = Program.Settings.PreviousLogPath;
            }

            if (Program.OpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                String path = Program.OpenFileDialog.FileName;
                if (Paths.Add(path))
                {
                    if (!path.Contains(".fvdb"))
                    {
                        CfmMessages.OldLogFileAutoConvert();
                        Int32 numTruncatedUnrecognized;
                        List<CfmLogEntry> entries = CfmLogger.Read(path, out numTruncatedUnrecognized);
                        path = path.Replace(".cfmlog", ".fvdb").Replace(".mdb", ".fvdb");
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                        CfmDbLog.Write(path, entries);
                        Program.Settings.PreviousLogPath = path;
                    }
                    if (!AppendLogCheck(CurrentModel, path))
                    {
                        CfmMessages.IncompatibleLog();
                    }
                }
                else
                {
                    CfmMessages.PathAlreadyInUse();
                }
            }
        }

        /// <summary>
        /// An empty log is always appended to. A non-empty one is accepted only when its format
        /// matches the model: a new-technology log with a Cfm1500, or an older log with any other
        /// type. Channel controls enter log mode either way, and the result says whether appending
        /// happened.
        /// </summary>
        private Boolean AppendLogCheck(CfmDeviceModel model, String path)
        {
            Boolean shouldAppend = true;
            if (CfmDbLog.Count(path) > 0)
            {
                Boolean isNtLog = CfmDbLog.IsNewTechnologyLogFile(path);
                if (isNtLog && model.CfmType == CfmType.Cfm1500)
                {
                }
                else if (!isNtLog && model.CfmType != CfmType.Cfm1500)
                {
                }
                else
                {
                    shouldAppend = false;
                }
            }
            if (shouldAppend)
            {
                model.LogAppend(path);
            }

            foreach (ChannelControl cc in _channelControls)
            {
                if (cc.CfmChannel.CfmModel == model)
                {
                    cc.StartLogMode();
                }
            }
            return shouldAppend;
        }

        /// <summary>
        /// Frees the path in Paths before stopping, so the file can be chosen again at once.
        /// </summary>
        internal void OnLogClose(object sender, EventArgs e)
        {
            CfmDeviceModel model = CurrentModel;
            Paths.Remove(model.LogPath);
            model.LogStop(true);
        }

        /// <summary>
        /// The sender is ignored: the MDI buttons, log mode and label always follow CurrentModel's
        /// channels. The label shows only the log file name and changes only for Off and On.
        /// </summary>
        private void OnLogStateChanged(object sender, CfmLogState state)
        {
            Program.MdiParent.UpdateLogButtons(state);
            
            foreach (ChannelControl cc in _channelControls)
            {
                if (cc.CfmChannel.CfmModel == CurrentModel)
                {
                    cc.SetLogMode(state);
                }
            }
            string fileName = GetFilename(CurrentModel.LogPath);

            switch (state)
            {
                case CfmLogState.Off:
                    this._tsLogStatus.Text = Program.RM.GetString("DF_LogStatusOff");
                    break;
                case CfmLogState.On:
                    this._tsLogStatus.Text = String.Format("{0}  [ {1} ]", Program.RM.GetString("DF_LogStatusOn"), fileName);
                    break;
            }
        }

        /// <summary>
        /// Parses the actual log filepath to extract only the filename.
        /// </summary>
        internal static String GetFilename(String fullpath)
        {
            // Splits on both the backslash and the platform separator. "D:\logs\run.fvdb" gives
            // "run.fvdb", and a string with no separator comes back whole.
            String[] parts = fullpath.Split(new Char[] { '\\', Path.DirectorySeparatorChar });
            return parts[parts.Length-1];
        }
        #endregion

        #region ComboBoxes


        /// <summary>
        /// On NotEnabledError over an existing serial port, the baud rate swaps between 57600 and
        /// 115200. Reassigning ConnectionArgs then retries at the other rate. A BadPluginInfo error
        /// shows a fatal message asking for a restart.
        /// </summary>
        private void OnModelStatusPoll(object sender, PollStatus status)
        {
            var model = sender as CfmDeviceModel;

            if (status == PollStatus.NotEnabledError)
            {
                var ci = model.ConnectionArgs;
                if (ci != null && ci.ConnectionType == ConnectionType.Serial)
                {
                    if (SerialConnection.PortExists(ci.ConnectionInfo.ComPort))
                    {
                        if (ci.ConnectionInfo.BaudRate == SerialBaudRate.Rate57600)
                        {
                            ci.ConnectionInfo.BaudRate = SerialBaudRate.Rate115200;
                        }
                        else
                        {
                            ci.ConnectionInfo.BaudRate = SerialBaudRate.Rate57600;
                        }

                        model.ConnectionArgs = ci;
                    }
                }

                if (model.ConnError == ConnectError.BadPluginInfo)
                {
                    MessageBox.Show("USB device connection has been lost causing an unexpected fatal error. Please restart ForceView to re-establish connections.", 
                        "ForceView Error Detected", 
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Only the Connected state is handled. Settings are read on the event's thread while the
        /// counter is held, then the toolbar, trends and command bar are set on the UI thread. A
        /// saved log path is reopened if the file exists; a name starting with "ATC_" clears the
        /// saved path instead. The Exit in the posted delegate pairs with the Enter before the
        /// read.
        /// </summary>
        private void OnModelConnectionStateChanged(object sender, ConnectionStateEventArgs e)
        {
            CfmDeviceModel model = sender as CfmDeviceModel;

            ConnectionState stateChange = e.ConnectionState;

            if (stateChange == ConnectionState.Connected)
            {
                if (ForceViewRegistry.Interop || ForceViewRegistry.Interface || ForceViewRegistry.Interop2)
                {
                    if (ForceViewRegistry.Interop)
                    {
                        Interop.TriggerEvent(model, Talrenix.Cfm.Interop.EventCode.ConnectionStateChanged);
                    }
                    else if (ForceViewRegistry.Interop2)
                    {
                        Interop2.TriggerEvent(model, Talrenix.Cfm.Interop2.EventCode.ConnectionStateChanged);
                    }
                }

                CommOnline(model);

                _rc.Enter();
                this.ReadAllCurvesAndSettings(model, false);
                BeginInvoke((MethodInvoker)(() =>
                {
                    _toolStripMain.Visible = true;
                    _toolStripContainer.PerformLayout();
                    foreach (var cc in model.Channels)
                    {
                        cc.EnabledTrends(cc.IsBasicMode, true);
                    }

                    // Index 0 is the tiled tab, so this passes true while tiled view is showing.
                    SetCommandBar(this._tabChannels.SelectedIndex == 0);

                    var logPath = model.Registry.LogPath;
                    if (!string.IsNullOrEmpty(logPath))
                    {                      
                        if(File.Exists(logPath))
                        {
                            Paths.Add(logPath);
                            if (Path.GetFileName(logPath).StartsWith("ATC_"))
                            {
                                model.Registry.LogPath = "";
                            }
                            else
                            {
                                AppendLogCheck(model, logPath);
                            }
                        }
                    }

                    if (Program.Settings.IsPopupModeEnabled && Program.Settings.AutoStartupPopupMode)
                    {
                        Program.MdiParent.OnPopupMode(null, null);
                    }

                    _rc.Exit();
                }));
            }
        }

        /// <summary>
        /// Posts itself when called off the UI thread. It then shows the model's id in the
        /// connection menu, hooks the traffic indicators to the model's connection and refreshes
        /// the title.
        /// </summary>
        private void CommOnline(CfmDeviceModel model)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<CfmDeviceModel>(CommOnline), model);
                return;
            }

            _tsComm.Enabled = true;

            Program.CommOnline(_tsComm, model.Memory.Id, _tsCommClose);
            
            InitializeListeners(model.Connection);
            UpdateText();
        }

        /// <summary>
        /// Posts itself when called off the UI thread, then restores the port menu, unhooks the
        /// indicators and refreshes the title.
        /// </summary>
        internal void CommOffline(CfmDeviceModel model)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<CfmDeviceModel>(CommOffline), model);
                return;
            }
            
            Program.CommOffline(this._tsComm, _ch);
            ClearListeners(model.Connection);
            UpdateText();
        }

        /// <summary>
        /// Clears first so repeated calls never double-subscribe to the same connection.
        /// </summary>
        public void InitializeListeners(Connection c)
        {
            if (c == null) return;
            ClearListeners(c);
            c.RawDataReceived += OnRawDataReceived;
            c.RawDataSent += OnRawDataSent;
        }

        public void ClearListeners(Connection c)
        {
            if (c == null) return;
            c.RawDataReceived -= OnRawDataReceived;
            c.RawDataSent -= OnRawDataSent;
        }

        /// <summary>
        /// The first packet after idle posts the red image. Packets arriving while the image is
        /// already red restart the 250 ms timer, so the indicator returns to white only after that
        /// long without traffic.
        /// </summary>
        private void OnRawDataReceived(Object sender, BufferEventArgs e)
        {
            if(_closing) return;
            if (this._tsReceive.Image != _imgred)
            {
                try
                {
                    BeginInvoke(_delInvokedReceive, _imgred);
                }
                catch
                {
                }                
            }
            else
            {
                _timerReceive.Stop();
                _timerReceive.Start();
            }
        }

        /// <summary>
        /// Mirrors OnRawDataReceived for sent data, using green.
        /// </summary>
        private void OnRawDataSent(Object sender, BufferEventArgs e)
        {
            if (_closing) return;
            if (this._tsTransmit.Image != _imggreen)
            {               
                try
                {
                    BeginInvoke(_delInvokedTransmit, _imggreen);
                }
                catch
                {
                }
            }
            else
            {
                _timerTransmit.Stop();
                _timerTransmit.Start();
            }
        }
        
        /// <summary>
        /// The clicked menu item's text is the port name; the connection starts at 115200 baud.
        /// </summary>
        private void OnConnectSerial(Object o, EventArgs e)
        {
            ConnectionInfo info = new ConnectionInfo((o as ToolStripDropDownItem).Text, SerialBaudRate.Rate115200);
            ConnectEventArgs cea = new ConnectEventArgs(ConnectionType.Serial, info, true);
            SetConnection(CurrentModel, cea);
        }

        /// <summary>
        /// Connects only when the dialog returns OK and supplies connection arguments.
        /// </summary>
        private void OnConnectEthernet(Object o, EventArgs e)
        {
            using (TcpIPControl tcp = new TcpIPControl())
            {
                if (tcp.ShowDialog() == DialogResult.OK && tcp.ConnectionArgs != null)
                {
                    SetConnection(CurrentModel, tcp.ConnectionArgs);
                }
            }
        }

        /// <summary>
        /// The menu item's Tag carries the USB device info whose serial number identifies the
        /// device; the baud rate is 115200.
        /// </summary>
        private void OnConnectUsb(Object o, EventArgs e)
        {
            var tsmi = o as ToolStripMenuItem;
            FT_DeviceInfo di = (FT_DeviceInfo)tsmi.Tag;
            ConnectEventArgs cea = new ConnectEventArgs(ConnectionType.USB, new ConnectionInfo(di.SerialNumber, 115200), true);
            SetConnection(CurrentModel, cea);
        }

        /// <summary>
        /// Turns off the registry's AC setting and saves it, disposes the tiled controls and clears
        /// the connection. It then selects the tab of channel 1 and disposes every other channel of
        /// the model, starting from the last.
        /// </summary>
        private void OnCommClose(object sender, EventArgs e)
        {
            if (Program.CheckAuthorization(Program.User.Connection))
            {
                _tsComm.Text = Program.RM.GetString("DF_Connection");
                var model = CurrentModel;
                model.Registry.AC.Enabled = false;
                model.Registry.Save();
                DisposeAllTiledControls();

                model.ConnectionArgs = null;
                CommOffline(model);

                foreach (TabPage tp in this._tabChannels.TabPages)
                {
                    ChannelControl cc = tp.Tag as ChannelControl;
                    if (cc != null && cc.CfmChannel == model.Channels[0])
                    {
                        this._tabChannels.SelectedTab = tp;
                        break;
                    }
                }
                while (model.ChannelCount > 1)
                {
                    CfmChannel channel = model.Channels[model.ChannelCount - 1];
                    channel.Dispose();
                    model.RemoveChannel(channel);
                }
            }
        }

        internal void SetConnection(CfmDeviceModel model, ConnectEventArgs cea)
        {
            SetConnection(model, cea, false);
        }

        /// <summary>
        /// ignoreauth skips the authorization check. The menu is cut down to the disconnect item,
        /// and the label shows the endpoint. The owning strip is disabled while ConnectionArgs is
        /// assigned.
        /// </summary>
        internal void SetConnection(CfmDeviceModel model, ConnectEventArgs cea, Boolean ignoreauth)
        {
            if (!ignoreauth && !Program.CheckAuthorization(Program.User.Connection)) return;

            _tsComm.DropDownItems.Clear();
            _tsComm.DropDownItems.Add(_tsCommClose);

            switch (cea.ConnectionType)
            {
                case ConnectionType.USB:
                    _tsComm.Text = cea.ConnectionInfo.UsbSerialNumber;
                    break;
                case ConnectionType.Serial:
                    _tsComm.Text = cea.ConnectionInfo.ComPort;
                    break;
                case ConnectionType.Ethernet:
                    _tsComm.Text = cea.ConnectionInfo.IPAddress.ToString();
                    break;
            }

            _tsComm.Owner.Enabled = false;
            model.ConnectionArgs = cea;
            _tsComm.Owner.Enabled = true;
        }
       
        /// <summary>
        /// Usually runs on a worker thread. If device settings cannot be read it returns early, and
        /// the finally block still resets progress and exits the counter. Channels the model
        /// reports but the form lacks are added through a synchronous Invoke before any reads.
        /// </summary>
        private void ReadAllCurvesAndSettings(CfmDeviceModel model, Boolean onlysettings)
        {
            try
            {
                _rc.Enter();

                IDeviceSettings deviceSettings = model.ReadDeviceSettings();
                if (deviceSettings == null)
                {
                    return;
                }
                this.Invoke((MethodInvoker)(() =>
                {
                    foreach (var channel in model.Channels)
                    {
                        Boolean add = true;
                        for (int i = 0; i < this._channelControls.Count; ++i)
                        {
                            ChannelControl cc = this._channelControls[i];
                            if (cc.CfmChannel == channel)
                            {
                                add = false;
                                if (CfmOps.RM != null)
                                {
                                    channel.Translate(CfmOps.RM, ResourceManager.CultureInfo);
                                    TranslateRegionMenu(Program.RM);
                                }
                            }
                        }

                        if (add)
                        {
                            AddChannel(channel);
                            channel.Translate(CfmOps.RM, ResourceManager.CultureInfo);
                        }
                    }
                }));


                Int32 count = 0;
                // Each channel counts 2 steps when only settings are read and 5 for a full read. A
                // Cfm1500 with interface settings adds 2 for inputs and outputs and removes one
                // hardware step per active channel. With 4 channels and settings only that gives 8
                // + 2 − 4 = 6.
                Double total = model.Channels.Count*(onlysettings ? 2 : 5);
                if (model.CfmType == CfmType.Cfm1500)
                {
                    if (model.ReadInterfaceSettings() != null)
                    {
                       
                        total += 2;
                        total = total - deviceSettings.ActiveChannels;
                        if (model.ReadInputSettings() != null)
                        {
                                                      
                            SetProgress(++count/total);
                        }
                        if (model.ReadOutputSettings() != null)
                        {
                          
                            SetProgress(++count/total);
                        }
                    }
                }

                foreach (var channel in model.Channels)
                {

                    //1500 Added Calibration settings
                    if (model.BoardId == BoardId.Cfm1500 && model.ProtocolVersion >= 36)
                    {
                        Int32 windowSize, baseLine, isCalEnabled;

                        String dateCalibrated;

                        if (channel.ReadCalibration(out windowSize, out baseLine, out isCalEnabled, out dateCalibrated))
                        {

                            // A channel counts as calibrated when the window size is positive and
                            // the baseline is non-zero.
                            channel.IsCalibrated = windowSize > 0 && baseLine != 0;
                        }


                    }

                    if (channel.ReadChannelSettings() != null)
                    {                       
                        SetProgress(++count/total);
                        if (model.CfmType != CfmType.Cfm1500)
                        {
                            // Any failed read skips the rest of that channel, including its
                            // basic-mode and analysis-style update.
                            if (channel.ReadHardwareSettings() == null) continue;
                            SetProgress(++count/total);
                        }
                        if (!onlysettings)
                        {
                            if (!channel.ReadMode()) continue;
                            SetProgress(++count/total);
                            if (!channel.ReadCurve(Mode.Learn)) continue;
                            SetProgress(++count/total);
                            if (!channel.ReadCurve(Mode.Run)) continue;
                            SetProgress(++count/total);
                        }
                        if (channel.Memory.ChannelSettings != null)
                        {
                            channel.IsBasicMode = channel.Memory.ChannelSettings.BasicModeEnabled;
                        }
                        // The analysis style is set per channel on one shared model, so the last
                        // channel read successfully decides it.
                        if (channel.IsBasicMode)
                        {
                            model.AnalysisStyle = AnalysisStyle.SumPeak;                            
                        }
                        else
                        {
                            model.AnalysisStyle = model.Memory.Id.AnalysisStyle;
                        }
                    }
                }

                if (_tsRegions != null)
                {
                    // Posted to the UI thread. The first channel's settings decide whether Regions
                    // is enabled, and its Reg1 and Reg2 gross-analysis bits enable the horizontal
                    // and vertical items.
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        if (model.ChannelCount > 0 && model.Channels[0].Memory.ChannelSettings != null
                            && !_currentChannel.CurveImage.ShowHR && !_currentChannel.CurveImage.ShowVR)
                        {
                            this._tsRegions.Enabled = !model.Channels[0].Memory.ChannelSettings.BasicModeEnabled;
                            //Account for old firmware
                            GrossAnalysis gross = model.Channels[0].Memory.ChannelSettings.GrossAnaEnabled;
                            _tsRegionsH.Enabled = (gross & GrossAnalysis.Reg1) == GrossAnalysis.Reg1;
                            _tsRegionsV.Enabled = (gross & GrossAnalysis.Reg2) == GrossAnalysis.Reg2;
                        }
                        foreach (var cc in model.Channels)
                        {                                   
                            cc.Translate(CfmOps.RM, ResourceManager.CultureInfo);
                        }
                    }));
                }
            }
            catch
            {
                // Any failure during the reads shows a communication error status instead of
                // propagating.
                NotifyStatus(Program.RM.GetString("DF_ErrorComm"));
            }
            finally
            {
                SetProgress(0.0);
                _rc.Exit();
            }
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Counts double-clicks on the bottom status strip for OnSecretOptions.
        /// </summary>
        private Byte _secretCount;

        /// <summary>
        /// The third double-click runs the check and steps the count back to 2, so each later
        /// double-click asks again. On success the handler detaches, and a context menu with the
        /// raw-data tracker and memory reader is attached to the strip.
        /// </summary>
        private void OnSecretOptions(Object sender, EventArgs e)
        {
            if (++_secretCount == 3)
            {
                --_secretCount;
                if (Program.PassSecretCheck())
                {
                    ToolStrip ts = (sender as ToolStrip);
                    ts.DoubleClick -= OnSecretOptions;
                    ToolStripMenuItem tsmi;
                    ContextMenuStrip cms = new ContextMenuStrip();

                    #region Raw Data Tracker

                    tsmi = new ToolStripMenuItem("Raw Data Tracker ...");
                    tsmi.Click += (a, b) =>
                    {
                        Form form = new Form();
                        form.Size = new Size(500, 500);
                        form.Controls.Add(new DataTracker(_currentChannel.Connection));
                        form.Controls[0].Dock = DockStyle.Fill;
                        form.Show();
                    };
                    cms.Items.Add(tsmi);

                    #endregion

                    #region Memory Reader
                    
                    tsmi = new ToolStripMenuItem("Memory Reader ...");
                    tsmi.Click += (a, b) =>
                    {
                        Form f = new Form();
                        f.Size = new Size(500, 500);
                        f.TopMost = true;
                        f.Show();
                        var dc = new DebugControl();
                        dc.Dock = DockStyle.Fill;
                        dc.Parent = f;
                        dc.Disposed += (c, d) =>
                        {
                            f.Close();
                        };
                        dc.Reflect(CurrentModel);
                    };
                    cms.Items.Add(tsmi);

                    #endregion

                    ts.ContextMenuStrip = cms;
                }
            }
        }

        /// <summary>
        /// Created on first use; its Tick clears the status text and stops the timer.
        /// </summary>
        private System.Windows.Forms.Timer _timer;

        private void NotifyStatus( String message)
        {
            NotifyStatus(message, 5000);
        }

        /// <summary>
        /// Safe to call from any thread because the work is posted. The counter is held until the
        /// posted delegate runs. Restarting the timer gives the newest message the full timeout,
        /// 5000 ms by default.
        /// </summary>
        private void NotifyStatus(String message, Int32 timeout)
        {
            if (_timer == null)
            {
                _timer = new System.Windows.Forms.Timer();
                _timer.Tick += (a, b) => { _tsStatusLabel.Text = ""; _timer.Stop(); };
            }
            _rc.Enter();
            BeginInvoke((MethodInvoker) (() =>
                {
                    _timer.Interval = timeout;
                    _timer.Stop();
                    _timer.Start();
                    _tsStatusLabel.Text = message;
                    _rc.Exit();
                }));
        } 
        
        #endregion

        #region ITranslatable Members

        /// <summary>
        /// Relabels the toolbar items, then every model and channel control. The popup button's
        /// text depends on whether popups are disabled. An unconnected model shows the plain
        /// connection label, and the log status and title are refreshed last.
        /// </summary>
        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            this._tsCommClose.Text = resources.GetString("LV_CommDisconnect", culture);
            this._tsConfig.Text = resources.GetString("LV_Config");
            this._tsLearn.Text = resources.GetString("IO_InputTypeLearn");
            this._tsLearnAllChannels.Text = resources.GetString("LV_AllChannels");
            this._tsOverlap.Text = resources.GetString("DF_Overlap");
            this._tsProfile.Text = resources.GetString("DF_Profile");
            this._tsReceive.Text = resources.GetString("LV_Receive");
            this._tsRegions.Text = resources.GetString("DF_Regions");
            this._tsTransmit.Text = resources.GetString("LV_Transmit");
            this._tsZoom.Text = resources.GetString("LV_Zoom");
            this._tsName.Text = resources.GetString("DF_Name");
            
            this._tabChannels.TabPages[0].Text = resources.GetString("DF_Tiled");
            this._tsRegionsH.Text = resources.GetString("set_GT_HR");
            this._tsRegionsV.Text = resources.GetString("set_GT_VR");

            if (Program.Settings.IsPopupDisabled)
            {
                _tbPopupMode.Text = resources.GetString("MDI_MinimizeMDI");
            }
            else
            {
                _tbPopupMode.Text = resources.GetString("MDI_PopupMode");
            }

            lock (_models)
            {
                foreach (CfmDeviceModel model in _models)
                {
                    model.Translate(resources, culture);
                }
            }

            foreach (ChannelControl cc in _channelControls)
            {
                cc.Translate(resources, culture);
            }

            if (!CurrentModel.Connected)
            {
                _tsComm.Text = resources.GetString("DF_Connection");
            }
            OnLogStateChanged(null, CurrentModel.State.LogState);
            UpdateText();
        }
        /// <summary>
        /// In Reg1Reg2 style the horizontal item is labelled Region 2 and the vertical item Region
        /// 1. This matches OnRegionAccept, where a horizontal edit in that style fills Reg2 values.
        /// </summary>
        public void TranslateRegionMenu(ResourceManager resources)
        {
            if (_currentChannel.CfmModel.AnalysisStyle == AnalysisStyle.Reg1Reg2)
            {
                this._tsRegionsH.Text = resources.GetString("set_GT_Region2");
                this._tsRegionsV.Text = resources.GetString("set_GT_Region1");
            }
            else
            {
                this._tsRegionsH.Text = resources.GetString("set_GT_HR");
                this._tsRegionsV.Text = resources.GetString("set_GT_VR");
            }
        }
        #endregion
    }
}
