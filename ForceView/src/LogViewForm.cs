/*
 * Shows logged channel records with one tab per channel and, once bound to a connected device,
 * sends learn or run curves from those records to it. LoadLog builds a LogChannelControl and a tab
 * page for each channel, adding both in the same order so a tab index doubles as an index into
 * _channelControls. Binding goes through the _tsComm drop-down: attaching hands the chosen model's
 * connection to _model and hooks its raw traffic events, which light the transmit and receive
 * indicators. Each send steps the selected or every channel control, then queues _model.Send on
 * the thread pool. With Auto Step checked, _timerStep repeats run sends until stopped or until a
 * step returns false.
 */
namespace ForceView
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Talrenix.Cfm.Library;
    using Talrenix.Cfm.Protocol;
    using Talrenix.Communications;
    using Talrenix.Imaging;
    using Talrenix.Utilities;

    public class LogViewForm : Form, ITranslatable
    {
        /// <summary>
        /// Copied into each LogChannelControl as LoadLog creates it, so it must be set before
        /// LoadLog to take effect.
        /// </summary>
        public int MaxRecCount { get; set; }
        /// <summary>
        /// Set by LoadLog and handed to the settings dialog by OnConfig.
        /// </summary>
        public string LogFilePath { get; set; }

        #region OVERRIDES / INTERFACE

        /// <summary>
        /// Initializes a new instance of the LogViewForm class.
        /// </summary>
        public LogViewForm(CfmDeviceModel model, IChannelSettings cs)
        {
            // Both fields are assigned before Translate runs further down, because Translate calls
            // _model.Translate.
            _cs = cs;
            _model = model;

            InitializeComponent();
            Program.SetIcon(this, ForceView.Properties.Resources.book);

            // Binds the interval box's Enabled to the Auto Step box, so the interval can only be
            // edited while auto stepping is on.
            _numTimer.DataBindings.Add("Enabled", _chkAutoStep, "Checked");

            // The receive and transmit timers are one-shot: each tick disables its own timer and
            // turns the indicator back to white, so an indicator stays lit for about 250 ms.
            _timerReceive.Interval = 250;
            _timerReceive.Tick += (a, b) =>
            {
                _timerReceive.Enabled = false;
                _tsReceive.Image = ForceView.Properties.Resources.bullet_white;
            };
            _timerTransmit.Interval = 250;
            _timerTransmit.Tick += (a, b) =>
            {
                _timerTransmit.Enabled = false;
                _tsTransmit.Image = ForceView.Properties.Resources.bullet_white;
            };

            // _channelControls is still empty here, so this pass only touches the form's own texts
            // and the model.
            Translate(Program.RM, ResourceManager.CultureInfo);

            _tsSendLearn.Enabled = false;
            _tsSendRun.Enabled = false;
            _tsStart.Enabled = false;
            _tsStop.Enabled = false;
            ResetToUnbound();
        }

        /// <summary>
        /// Lists only models whose Connected flag is set, each item carrying its model in Tag for
        /// OnAttachConnection. If none are connected, the drop-down is left empty.
        /// </summary>
        private void RefreshAvailableDevicesToBind()
        {
            _tsComm.DropDownItems.Clear();
            foreach (var model in Program.GetAllDeviceModels())
            {
                if (model.Connected)
                {
                    var item = new ToolStripMenuItem();
                    item.Text = model.ToString();
                    item.Tag = model;
                    item.Click += OnAttachConnection;
                    _tsComm.DropDownItems.Add(item);
                }
            }
        }

        private void ResetToUnbound()
        {
            // _binded gates the step timer and the Stop button in OnAutoSendStart, so auto sending
            // cannot start while unbound.
            _binded = false;
            _tsComm.Text = "Bind to Device";
            _tsSendLearn.Enabled = false;
            _tsSendRun.Enabled = false;
            _tsStart.Enabled = false;
            _tsStop.Enabled = false;
            RefreshAvailableDevicesToBind();
        }

        private void OnAttachConnection(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            var model = item.Tag as CfmDeviceModel;
            // The button caption becomes the firmware string only when the device memory has an
            // Id; otherwise it keeps its previous text.
            if (model.Memory.Id != null)
            {
                _tsComm.Text = model.Memory.Id.Firmware;
            }
            _tsSendLearn.Enabled = true;
            _tsSendRun.Enabled = true;
            // Stop stays disabled here; only OnAutoSendStart enables it.
            _tsStart.Enabled = true;
            _binded = true;
            // The form's own model takes the selected model's connection, and listeners are hooked
            // on that connection afterwards.
            _model.SetConnection(model);
            InitializeListeners(_model.Connection);

            // The bind list is replaced by a single unbind item whose Tag holds the same model, so
            // OnDetachConnection can find the connection again.
            _tsComm.DropDownItems.Clear();
            var unbindItem = new ToolStripMenuItem();
            unbindItem.Text = "Unbind from device ...";
            unbindItem.Tag = model;
            unbindItem.Click += OnDetachConnection;
            _tsComm.DropDownItems.Add(unbindItem);
        }

        private void OnDetachConnection(object sender, EventArgs e)
        {
            // The step timer is stopped before the UI reverts, so no further tick can send after
            // unbinding.
            _timerStep.Enabled = false;
            ResetToUnbound();
            var item = sender as ToolStripItem;
            var model = item.Tag as CfmDeviceModel;
            ClearListeners(model.Connection);
        }

        /// <summary>
        /// Occurs when this form is closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        /// <summary>
        /// OnKeyDown
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl with comma or period only moves the log back or forward without sending; Alt
            // with the same keys steps and sends a run curve. KeyPreview is set in the designer so
            // the form sees these keys before the focused control.
            if (e.Control)
            {
                var kcode = e.KeyCode;
                switch (kcode)
                {
                    case Keys.Oemcomma:
                        if (_rdoAllChannels.Checked)
                        {
                            foreach (var cc in _channelControls)
                            {
                                cc.DecrementLog(_chkLoop.Checked);
                            }
                        }
                        else
                        {
                            // Relies on tab k holding _channelControls[k], which LoadLog
                            // guarantees by adding both together.
                            _channelControls[_tabChannels.SelectedIndex].DecrementLog(_chkLoop.Checked);
                        }
                        break;

                    case Keys.OemPeriod:
                        if (_rdoAllChannels.Checked)
                        {
                            foreach (var cc in _channelControls)
                            {
                                cc.IncrementLog(_chkLoop.Checked);
                            }
                        }
                        else
                        {
                            _channelControls[_tabChannels.SelectedIndex].IncrementLog(_chkLoop.Checked);
                        }
                        break;
                }
            }

            if (e.Alt)
            {
                switch (e.KeyCode)
                {
                    case Keys.Oemcomma:
                        // Alt+comma steps back one record before sending; Alt+period steps
                        // forward.
                        SendRunCurves(_rdoAllChannels.Checked, false);
                        break;

                    case Keys.OemPeriod:
                        SendRunCurves(_rdoAllChannels.Checked, true);
                        break;
                }
            }

            base.OnKeyDown(e);
        }

        public void InitializeListeners(Connection c)
        {
            if (c != null)
            {
                // Clearing before adding keeps repeated binds from subscribing the handlers twice.
                lock (c)
                {
                    ClearListeners(c);
                    c.RawDataReceived += OnRawDataReceived;
                    c.RawDataSent += OnRawDataSent;
                }
            }
        }

        public void ClearListeners(Connection c)
        {
            if (c != null)
            {
                c.RawDataReceived -= OnRawDataReceived;
                c.RawDataSent -= OnRawDataSent;
            }
        }

        private void OnRawDataReceived(object sender, BufferEventArgs e)
        {
            // BeginInvoke posts the indicator change to the UI thread, so the connection may raise
            // this event from any thread. While the timer is running, further events are ignored
            // and the timer is not restarted.
            BeginInvoke(new EventHandler((a, b) =>
            {
                if (_timerReceive.Enabled)
                {
                    return;
                }
                _timerReceive.Enabled = true;
                _tsReceive.Image = ForceView.Properties.Resources.bullet_red;
            }));
        }

        private void OnRawDataSent(object sender, BufferEventArgs e)
        {
            BeginInvoke(new EventHandler((a, b) =>
            {
                if (_timerTransmit.Enabled)
                {
                    return;
                }
                _timerTransmit.Enabled = true;
                _tsTransmit.Image = ForceView.Properties.Resources.bullet_green;
            }));
        }

        /// <summary>
        /// Pushes the resource texts to the form's controls, then to the model and to every channel
        /// control currently loaded.
        /// </summary>
        public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture)
        {
            _chkAutoStep.Text = resources.GetString("LV_AutoStep", culture);
            _chkLoop.Text = resources.GetString("LV_Loop");
            _chkPauseRefresh.Text = resources.GetString("LV_PauseRefresh");
            _rdoAllChannels.Text = resources.GetString("LV_AllChannels");
            _rdoSelectedChannel.Text = resources.GetString("LV_SelectedChannel");
            _tsConfig.Text = resources.GetString("LV_Config");
            _tsReceive.Text = resources.GetString("LV_Receive");
            _tsSendLearn.Text = resources.GetString("LV_SendLearn");
            _tsSendRun.Text = resources.GetString("LV_SendRun");
            _tsStart.Text = resources.GetString("ATC_Start");
            _tsStop.Text = resources.GetString("ATC_Stop");
            _tsTransmit.Text = resources.GetString("LV_Transmit");
            _tsZoom.Text = resources.GetString("LV_Zoom");

            _model.Translate(resources, culture);

            foreach (var ci in _channelControls)
            {
                ci.Translate(resources, culture);
            }
        }

        /// <summary>
        /// For every channel this creates a control, fills it from the channel's logged entries,
        /// and wraps it in a tab page. The title uses the open-file dialog's file name, not
        /// logPath.
        /// </summary>
        public void LoadLog(CfmChannel[] channels, string logPath)
        {
            LogFilePath = logPath;
            foreach (var c in channels)
            {
                var cc = new LogChannelControl(c, logPath);
                // Removes the control from _channelControls when it is disposed, so the list does
                // not keep disposed controls.
                cc.Disposed += OnChannelControlDisposed;
                cc.Dock = DockStyle.Fill;
                cc.MaxRecCount = MaxRecCount;
                cc.LoadLog(c.LoggedEntries);
                _channelControls.Add(cc);

                var tp = new TabPage(Program.RM.GetString("LV_Channel") + " " + c.Number);
                tp.ImageIndex = 0;
                tp.Controls.Add(cc);
                tp.Parent = _tabChannels;

                Program.MakePretty(c, true);
                // Each trend graph is made non-draggable, and its basic mode follows the channel
                // settings given to the constructor.
                foreach (TrendGraph t in c.Trends)
                {
                    c.EnableTrends(_cs);
                    t.CanDrag = false;
                    t.BasicMode = _cs.BasicModeEnabled;
                }
            }
            Text = Program.RM.GetString("LV_LogViewer") + " - " + Program.OpenFileDialog.FileName;
        }

        private void OnChannelControlDisposed(object o, EventArgs e)
        {
            _channelControls.Remove(o as LogChannelControl);
        }

        private void OnConfig(object sender, EventArgs e)
        {
            var idx = _tabChannels.SelectedIndex;
            // Opens the settings dialog for the selected tab's channel, together with that
            // control's current log value.
            Program.SettingsForm.ShowDialog(_model, idx, _channelControls[idx].CurrentLogValue,
                LogFilePath);
        }

        private void OnSendLearn(object sender, EventArgs e)
        {
            // For all channels, the control is found by channel number minus one, so numbers are
            // expected to be 1-based and in list order; channel 3 uses _channelControls[2].
            if (_rdoAllChannels.Checked)
            {
                foreach (var c in _model.Channels)
                {
                    SendCurve(_channelControls[c.Number - 1], new SendCurveParams()
                    {
                        IsRun = false,
                        Increment = true,
                    });
                }
            }
            else
            {
                var lcc = _channelControls[_tabChannels.SelectedIndex];
                SendCurve(lcc, new SendCurveParams()
                {
                    IsRun = false,
                    Increment = true,
                });
            }
        }

        private void OnSendRun(object sender, EventArgs e)
        {
            SendRunCurves(_rdoAllChannels.Checked, true);
        }

        /// <summary>
        /// Shared by the Send Run button, the step timer and Alt-key sends; increment picks the
        /// step direction for each run send.
        /// </summary>
        private void SendRunCurves(bool allchannels, bool increment)
        {
            if (allchannels)
            {
                foreach (var c in _model.Channels)
                {
                    SendCurve(_channelControls[c.Number - 1], new SendCurveParams()
                    {
                        IsRun = true,
                        Increment = increment,
                    });
                }
            }
            else
            {
                var lcc = _channelControls[_tabChannels.SelectedIndex];
                SendCurve(lcc, new SendCurveParams()
                {
                    IsRun = true,
                    Increment = increment,
                });
            }
        }

        /// <summary>
        /// Run sends step the log first and use the step's result; learn sends do not step, so fwd
        /// stays true. The send itself runs on a thread-pool thread so the UI is not blocked. With
        /// Auto Step checked, a step that returns false skips the send and stops auto sending; with
        /// Auto Step off, the send is queued whatever the step returned.
        /// </summary>
        private void SendCurve(LogChannelControl log, SendCurveParams param)
        {
            ICurveResponse curve = null;
            bool fwd = true;
            if (param.IsRun)
            {
                curve = log.CfmChannel.Memory.RunCurve;
                if (param.Increment)
                {
                    fwd = log.IncrementLog(_chkLoop.Checked);
                }
                else
                {
                    fwd = log.DecrementLog(_chkLoop.Checked);
                }
            }
            else
            {
                curve = log.CfmChannel.Memory.LearnCurve;
            }

            if (_chkAutoStep.Checked)
            {
                if (fwd)
                {
                    ThreadPool.QueueUserWorkItem(a =>
                    {
                        _model.Send(curve);
                    });
                }
                else
                {
                    OnAutoSendStop(null, null);
                }
            }
            else
            {
                ThreadPool.QueueUserWorkItem(a =>
                {
                    _model.Send(curve);
                });
            }
        }

        private void OnZoom(object sender, EventArgs e)
        {
            // Hands this form and its single model to the program's zoom mode, with no extra
            // controls.
            Program.GoIntoZoomMode(this, new CfmDeviceModel[] { _model }, new Control[] { });
        }

        private void OnPauseRefreshChanged(object sender, EventArgs e)
        {
            // Applies the checkbox to the model channel at the selected tab index.
            var ch = _model.Channels[_tabChannels.SelectedIndex];
            ch.CurveImage.PauseRefresh = _chkPauseRefresh.Checked;
            ch.CurveImage.Invalidate();
        }

        private void OnSelectedTabChanged(object sender, EventArgs e)
        {
            // The handler is detached while the checkbox is synced to the newly selected channel,
            // so this assignment does not write the value back.
            _chkPauseRefresh.CheckedChanged -= OnPauseRefreshChanged;
            _chkPauseRefresh.Checked = _model.Channels[_tabChannels.SelectedIndex].CurveImage.PauseRefresh;
            _chkPauseRefresh.CheckedChanged += OnPauseRefreshChanged;
        }

        /// <summary>
        /// Each tick performs one run send, stepping forward, through OnSendRun.
        /// </summary>
        private void OnTimerTickSend(object sender, EventArgs e)
        {
            OnSendRun(null, null);
        }

        private void OnAutoSendStart(object sender, EventArgs e)
        {
            // The interval box ranges from 500 to 10000 ms, defaulting to 1000 in the designer.
            // When unbound, the timer and Stop stay off, yet Start is still disabled.
            _timerStep.Interval = (int)_numTimer.Value;
            _timerStep.Enabled = _binded;
            _tsStart.Enabled = false;
            _tsStop.Enabled = _binded;
        }

        private void OnAutoSendStop(object sender, EventArgs e)
        {
            _timerStep.Enabled = false;
            _tsStart.Enabled = _binded;
            _tsStop.Enabled = false;
        }

        /// <summary>
        /// Swaps the toolbar between Start/Stop and the Send Learn/Send Run buttons. Unchecking
        /// also stops any running auto send.
        /// </summary>
        private void OnAutoStepCheckedChanged(object sender, EventArgs e)
        {
            _tsStop.Visible = _chkAutoStep.Checked;
            _tsStart.Visible = _chkAutoStep.Checked;
            _tsSendLearn.Visible = !_chkAutoStep.Checked;
            _tsSendRun.Visible = !_chkAutoStep.Checked;
            if (!_chkAutoStep.Checked)
            {
                OnAutoSendStop(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooks from the model's connection before disposing the model, which this form
            // treats as its own.
            ClearListeners(_model.Connection);
            _model.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region DESIGNER

        /// <summary>
        /// Only _timerStep and the image list join components, so components.Dispose covers them;
        /// the receive and transmit timers are created as field initializers and are not in that
        /// container.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(LogViewForm));
            _tsTransmit = new ToolStripLabel();
            _tsReceive = new ToolStripLabel();
            _tsComm = new ToolStripDropDownButton();
            _chkPauseRefresh = new CheckBox();
            _rdoAllChannels = new RadioButton();
            _rdoSelectedChannel = new RadioButton();
            _numTimer = new NumericUpDown();
            _chkAutoStep = new CheckBox();
            _chkLoop = new CheckBox();
            _toolStripContainer = new ToolStripContainer();
            _tabChannels = new TabControl();
            _toolStripMain = new ToolStrip();
            _tsSendLearn = new ToolStripButton();
            _tsSendRun = new ToolStripButton();
            _tsStart = new ToolStripButton();
            _tsStop = new ToolStripButton();
            _tsZoom = new ToolStripButton();
            _tsConfig = new ToolStripButton();
            _timerStep = new System.Windows.Forms.Timer(components);
            var toolStrip2 = new ToolStrip();
            var toolStripSeparator1 = new ToolStripSeparator();
            var toolStripSeparator2 = new ToolStripSeparator();
            var imageList = new ImageList(components);
            var panel = new Panel();
            var group2 = new GroupBox();
            var group1 = new GroupBox();
            var lblms = new Label();
            toolStrip2.SuspendLayout();
            panel.SuspendLayout();
            group2.SuspendLayout();
            group1.SuspendLayout();
            ((ISupportInitialize)_numTimer).BeginInit();
            _toolStripContainer.BottomToolStripPanel.SuspendLayout();
            _toolStripContainer.ContentPanel.SuspendLayout();
            _toolStripContainer.TopToolStripPanel.SuspendLayout();
            _toolStripContainer.SuspendLayout();
            _toolStripMain.SuspendLayout();
            SuspendLayout();

            // toolStrip2
            toolStrip2.Dock = DockStyle.None;
            toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip2.Items.AddRange(new ToolStripItem[] { _tsTransmit, _tsReceive, toolStripSeparator1, _tsComm });
            toolStrip2.Location = new Point(0, 0);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.Size = new Size(830, 25);
            toolStrip2.Stretch = true;
            toolStrip2.TabIndex = 0;

            // _tsTransmit
            _tsTransmit.Image = ForceView.Properties.Resources.bullet_white;
            _tsTransmit.Name = "_tsTransmit";
            _tsTransmit.Size = new Size(70, 22);
            _tsTransmit.Text = "Transmit";

            // _tsReceive
            _tsReceive.Image = ForceView.Properties.Resources.bullet_white;
            _tsReceive.Name = "_tsReceive";
            _tsReceive.Size = new Size(63, 22);
            _tsReceive.Text = "Receive";

            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);

            // _tsComm
            _tsComm.ImageTransparentColor = Color.Magenta;
            _tsComm.Name = "_tsComm";
            _tsComm.Size = new Size(96, 22);
            _tsComm.Text = "Bind to Device";

            // toolStripSeparator2
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 29);

            // imageList
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "drive.png");

            // panel
            panel.Controls.Add(_chkPauseRefresh);
            panel.Controls.Add(group2);
            panel.Controls.Add(group1);
            panel.Location = new Point(0, -17);
            panel.Name = "panel";
            panel.Size = new Size(830, 66);
            panel.TabIndex = 1;

            // _chkPauseRefresh
            _chkPauseRefresh.AutoSize = true;
            _chkPauseRefresh.Location = new Point(308, 22);
            _chkPauseRefresh.Name = "_chkPauseRefresh";
            _chkPauseRefresh.Size = new Size(96, 17);
            _chkPauseRefresh.TabIndex = 2;
            _chkPauseRefresh.Text = "Pause Refresh";
            _chkPauseRefresh.UseVisualStyleBackColor = true;
            _chkPauseRefresh.CheckedChanged += OnPauseRefreshChanged;

            // group2
            group2.Controls.Add(_rdoAllChannels);
            group2.Controls.Add(_rdoSelectedChannel);
            group2.Location = new Point(182, -6);
            group2.Name = "group2";
            group2.Size = new Size(120, 66);
            group2.TabIndex = 1;
            group2.TabStop = false;
            group2.Text = "groupBox2";

            // _rdoAllChannels
            _rdoAllChannels.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _rdoAllChannels.AutoSize = true;
            _rdoAllChannels.Location = new Point(6, 43);
            _rdoAllChannels.Name = "_rdoAllChannels";
            _rdoAllChannels.Size = new Size(83, 17);
            _rdoAllChannels.TabIndex = 1;
            _rdoAllChannels.Text = "All Channels";
            _rdoAllChannels.UseVisualStyleBackColor = true;

            // _rdoSelectedChannel
            _rdoSelectedChannel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _rdoSelectedChannel.AutoSize = true;
            _rdoSelectedChannel.Checked = true;
            _rdoSelectedChannel.Location = new Point(6, 27);
            _rdoSelectedChannel.Name = "_rdoSelectedChannel";
            _rdoSelectedChannel.Size = new Size(109, 17);
            _rdoSelectedChannel.TabIndex = 0;
            _rdoSelectedChannel.TabStop = true;
            _rdoSelectedChannel.Text = "Selected Channel";
            _rdoSelectedChannel.UseVisualStyleBackColor = true;

            // group1
            group1.Controls.Add(_numTimer);
            group1.Controls.Add(lblms);
            group1.Controls.Add(_chkAutoStep);
            group1.Controls.Add(_chkLoop);
            group1.Location = new Point(3, -6);
            group1.Name = "group1";
            group1.Size = new Size(173, 66);
            group1.TabIndex = 2;
            group1.TabStop = false;
            group1.Text = "groupBox1";

            // _numTimer
            _numTimer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _numTimer.Location = new Point(88, 24);
            _numTimer.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            _numTimer.Minimum = new decimal(new int[] { 500, 0, 0, 0 });
            _numTimer.Name = "_numTimer";
            _numTimer.Size = new Size(55, 20);
            _numTimer.TabIndex = 1;
            _numTimer.Value = new decimal(new int[] { 1000, 0, 0, 0 });

            // lblms
            lblms.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblms.AutoSize = true;
            lblms.Location = new Point(143, 27);
            lblms.Name = "lblms";
            lblms.Size = new Size(20, 13);
            lblms.TabIndex = 0;
            lblms.Text = "ms";

            // _chkAutoStep
            _chkAutoStep.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _chkAutoStep.AutoSize = true;
            _chkAutoStep.Checked = true;
            _chkAutoStep.CheckState = CheckState.Checked;
            _chkAutoStep.Location = new Point(9, 25);
            _chkAutoStep.Name = "_chkAutoStep";
            _chkAutoStep.Size = new Size(73, 17);
            _chkAutoStep.TabIndex = 2;
            _chkAutoStep.Text = "Auto Step";
            _chkAutoStep.UseVisualStyleBackColor = true;
            _chkAutoStep.CheckedChanged += OnAutoStepCheckedChanged;

            // _chkLoop
            _chkLoop.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _chkLoop.AutoSize = true;
            _chkLoop.Checked = true;
            _chkLoop.CheckState = CheckState.Checked;
            _chkLoop.Location = new Point(9, 43);
            _chkLoop.Name = "_chkLoop";
            _chkLoop.Size = new Size(50, 17);
            _chkLoop.TabIndex = 3;
            _chkLoop.Text = "Loop";
            _chkLoop.UseVisualStyleBackColor = true;

            // _toolStripContainer
            _toolStripContainer.BottomToolStripPanel.Controls.Add(toolStrip2);
            _toolStripContainer.ContentPanel.Controls.Add(_tabChannels);
            _toolStripContainer.ContentPanel.Controls.Add(panel);
            _toolStripContainer.ContentPanel.Size = new Size(830, 558);
            _toolStripContainer.Dock = DockStyle.Fill;
            _toolStripContainer.Location = new Point(0, 0);
            _toolStripContainer.Name = "_toolStripContainer";
            _toolStripContainer.Size = new Size(830, 612);
            _toolStripContainer.TabIndex = 5;
            _toolStripContainer.Text = "toolStripContainer1";
            _toolStripContainer.TopToolStripPanel.Controls.Add(_toolStripMain);

            // _tabChannels
            _tabChannels.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _tabChannels.Font = new Font("Trebuchet MS", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            _tabChannels.ImageList = imageList;
            _tabChannels.Location = new Point(0, 49);
            _tabChannels.Multiline = true;
            _tabChannels.Name = "_tabChannels";
            _tabChannels.SelectedIndex = 0;
            _tabChannels.Size = new Size(830, 499);
            _tabChannels.TabIndex = 0;
            _tabChannels.SelectedIndexChanged += OnSelectedTabChanged;

            // _toolStripMain
            _toolStripMain.Dock = DockStyle.None;
            _toolStripMain.Items.AddRange(new ToolStripItem[] { _tsSendLearn, _tsSendRun, _tsStart, _tsStop, toolStripSeparator2, _tsZoom, _tsConfig });
            _toolStripMain.Location = new Point(0, 0);
            _toolStripMain.Name = "_toolStripMain";
            _toolStripMain.Size = new Size(830, 29);
            _toolStripMain.Stretch = true;
            _toolStripMain.TabIndex = 0;

            // _tsSendLearn
            _tsSendLearn.Font = new Font("Trebuchet MS", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _tsSendLearn.Image = ForceView.Properties.Resources.control_play;
            _tsSendLearn.ImageAlign = ContentAlignment.MiddleLeft;
            _tsSendLearn.ImageTransparentColor = Color.Magenta;
            _tsSendLearn.Name = "_tsSendLearn";
            _tsSendLearn.Size = new Size(108, 26);
            _tsSendLearn.Text = "Send Learn";
            _tsSendLearn.TextAlign = ContentAlignment.MiddleRight;
            _tsSendLearn.Click += OnSendLearn;

            // _tsSendRun
            _tsSendRun.Font = new Font("Trebuchet MS", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _tsSendRun.Image = ForceView.Properties.Resources.control_play_blue;
            _tsSendRun.ImageAlign = ContentAlignment.MiddleLeft;
            _tsSendRun.ImageTransparentColor = Color.Magenta;
            _tsSendRun.Name = "_tsSendRun";
            _tsSendRun.Size = new Size(94, 26);
            _tsSendRun.Text = "Send Run";
            _tsSendRun.TextAlign = ContentAlignment.MiddleRight;
            _tsSendRun.Visible = false;
            _tsSendRun.Click += OnSendRun;

            // _tsStart
            _tsStart.Font = new Font("Trebuchet MS", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _tsStart.Image = ForceView.Properties.Resources.control_play_blue;
            _tsStart.ImageAlign = ContentAlignment.MiddleLeft;
            _tsStart.ImageTransparentColor = Color.Magenta;
            _tsStart.Name = "_tsStart";
            _tsStart.Size = new Size(64, 26);
            _tsStart.Text = "Start";
            _tsStart.TextAlign = ContentAlignment.MiddleRight;
            _tsStart.Click += OnAutoSendStart;

            // _tsStop
            _tsStop.Enabled = false;
            _tsStop.Font = new Font("Trebuchet MS", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _tsStop.Image = ForceView.Properties.Resources.control_stop_blue;
            _tsStop.ImageAlign = ContentAlignment.MiddleLeft;
            _tsStop.ImageTransparentColor = Color.Magenta;
            _tsStop.Name = "_tsStop";
            _tsStop.Size = new Size(62, 26);
            _tsStop.Text = "Stop";
            _tsStop.TextAlign = ContentAlignment.MiddleRight;
            _tsStop.Click += OnAutoSendStop;

            // _tsZoom
            _tsZoom.Font = new Font("Trebuchet MS", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _tsZoom.Image = ForceView.Properties.Resources.magnifier;
            _tsZoom.ImageAlign = ContentAlignment.MiddleLeft;
            _tsZoom.ImageTransparentColor = Color.Magenta;
            _tsZoom.Name = "_tsZoom";
            _tsZoom.Size = new Size(70, 26);
            _tsZoom.Text = "Zoom";
            _tsZoom.TextAlign = ContentAlignment.MiddleRight;
            _tsZoom.Click += OnZoom;

            // _tsConfig
            _tsConfig.Font = new Font("Trebuchet MS", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _tsConfig.Image = ForceView.Properties.Resources.wrench_orange;
            _tsConfig.ImageAlign = ContentAlignment.MiddleLeft;
            _tsConfig.ImageTransparentColor = Color.Magenta;
            _tsConfig.Name = "_tsConfig";
            _tsConfig.Size = new Size(76, 26);
            _tsConfig.Text = "Config";
            _tsConfig.TextAlign = ContentAlignment.MiddleRight;
            _tsConfig.Click += OnConfig;

            // _timerStep
            _timerStep.Tick += OnTimerTickSend;

            // LogViewForm
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(830, 612);
            Controls.Add(_toolStripContainer);
            KeyPreview = true;
            Name = "LogViewForm";
            Text = "Log Viewer";

            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            panel.ResumeLayout(false);
            panel.PerformLayout();
            group2.ResumeLayout(false);
            group2.PerformLayout();
            group1.ResumeLayout(false);
            group1.PerformLayout();
            ((ISupportInitialize)_numTimer).EndInit();
            _toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            _toolStripContainer.BottomToolStripPanel.PerformLayout();
            _toolStripContainer.ContentPanel.ResumeLayout(false);
            _toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            _toolStripContainer.TopToolStripPanel.PerformLayout();
            _toolStripContainer.ResumeLayout(false);
            _toolStripContainer.PerformLayout();
            _toolStripMain.ResumeLayout(false);
            _toolStripMain.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        #region DATA + STRUCTS

        /// <summary>
        /// Tab order mirrors this list; entries leave it when their control is disposed.
        /// </summary>
        private List<LogChannelControl> _channelControls = new List<LogChannelControl>();
        private CfmDeviceModel _model;
        /// <summary>
        /// One-shot timers that limit how long the receive and transmit indicators stay lit.
        /// </summary>
        private System.Windows.Forms.Timer _timerReceive = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer _timerTransmit = new System.Windows.Forms.Timer();
        /// <summary>
        /// True between attaching and detaching a device; read when auto sending starts or stops.
        /// </summary>
        private bool _binded = false;
        private IChannelSettings _cs;

        private IContainer components;
        private ToolStripLabel _tsTransmit;
        private ToolStripLabel _tsReceive;
        private ToolStripDropDownButton _tsComm;
        private ToolStrip _toolStripMain;
        private ToolStripContainer _toolStripContainer;
        private ToolStripButton _tsSendLearn;
        private ToolStripButton _tsSendRun;
        private ToolStripButton _tsConfig;
        private ToolStripButton _tsZoom;
        private System.Windows.Forms.Timer _timerStep;
        private ToolStripButton _tsStop;
        private TabControl _tabChannels;
        private NumericUpDown _numTimer;
        private CheckBox _chkPauseRefresh;
        private RadioButton _rdoAllChannels;
        private RadioButton _rdoSelectedChannel;
        private CheckBox _chkLoop;
        private CheckBox _chkAutoStep;
        private ToolStripButton _tsStart;

        /// <summary>
        /// Tells SendCurve whether to send the run or learn curve and, for run curves, which way to
        /// step the log.
        /// </summary>
        private struct SendCurveParams
        {
            public bool IsRun;
            public bool Increment;
        }

        #endregion
    }
}
