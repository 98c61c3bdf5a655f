/*
 * Runs a real-time capture screen for one channel of a CFM device model: it starts a capture on a
 * pool thread, receives point and packet objects from the device connection, and builds three
 * linked zoom views from the collected packets. Every object parsed by the connection is passed to
 * the UI thread through BeginInvoke, so the shared state (_info, _packets, _output, _configs and
 * the transfer flags) is changed on that thread. The exception is the background watchdog, which
 * only clears _transferring and posts its work back. OnStart must succeed, by setting _info,
 * before packets arrive, and InitializeRealtimeControls must run before the zoom and position
 * handlers have data. Users place trigger lines on the detailed view, keep them as numbered
 * configurations, push the resulting trigger settings to one or all channels, and save or reload
 * whole captures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using Talrenix.Utilities;
using Talrenix.Communications;
using Talrenix.Cfm.Protocol;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Library;
using Talrenix.Imaging;

namespace Talrenix.Cfm.Controller
{
    public class RealtimeController
    {
		/// <summary>
		/// Raised by the auto-calculate button with the converted sample array and the capture
		/// info. Either value is null if nothing has been captured or loaded yet.
		/// </summary>
		public event TypedEventHandler<Pair<IList<ushort>, RealtimeInfoResponse>> AutoCalculateRequested;

        /// <summary>
        /// Created once in the constructor and reused for every BeginInvoke in OnObjectParsed, so
        /// each parsed object does not allocate a new delegate.
        /// </summary>
        private TypedEventHandler<object> _delObjectParsed;
        /// <summary>
        /// Watchdog signal for FailsafeThread, set after each packet. It starts signaled, so the
        /// thread's first wait returns at once and the 5 second timeout only counts from the next
        /// wait.
        /// </summary>
        private AutoResetEvent _failsafeEvt = new AutoResetEvent(true);
        private GroupBox _groupInit;
        private GroupBox _groupInfo;
        private GroupBox _groupEntire;
        private GroupBox _groupRealtimeInfo;
        private GroupBox _groupZoom;
        private GroupBox _groupMode;
        private GroupBox _groupParams;
        private GroupBox _groupConfigs;
        private GroupBox _groupOptions;
        private ToolStripMenuItem _mSystem;
        private ToolStripMenuItem _mSystemLoad;
        private ToolStripMenuItem _mSystemSave;
        private ToolStripMenuItem _mSystemMonitor;
        private ToolStripMenuItem _mSystemMonitorSelected;
        private ToolStripMenuItem _mSystemMonitorAll;
        private ToolStripMenuItem _mSystemClose;
        private CheckBox _chkScaleHeight;
        private Button _btnClear;
        private Button _btnClose;
        private Button _btnConfigAdd;
        private Button _btnConfigRemove;
        private Button _btnStart;
        private Button _btnStop;
        private Button _btnSendtoMonitor;
        private Button _btnQuickZoomSmaller;
        private Button _btnQuickZoomBigger;
        private Button _btnAutoCalculate;
        private ProgressBar _progress;
        private ComboBox _cmbConfigs;
        private ComboBox _cmbGain;
        private ComboBox _cmbChannel;
        private Label _lblTriggerLevel1;
        private Label _lblSampleTime;
        private Label _lblGain;
        private Label _lblTimeout;
        private Label _lblDuration;
        private Label _lblPretrigger;
        private Label _lblTriggerLevel2;
        private Label _lblTimestamp;
        private Label _lblDescription;
        private NumericUpDown _numSampleTime;
        private NumericUpDown _numTriggerLevel;
        private TextBox _txtDuration;
        private TextBox _txtPretrigger;
        private TextBox _txtTriggerLevel2;
        private TextBox _txtTimeout;
        private TextBox _txtTimestamp;
        private TextBox _txtDescription;
        private RadioButton _rdoModeCycle;
        private RadioButton _rdoModeFreeze;
        private RadioButton _rdoToolEnd;
        private RadioButton _rdoToolStart;
        private RadioButton _rdoToolPulse;
        private RadioButton _rdoToolTrigger;
        private RealtimePreview _preview;
        private ZoomSpecificPreviewArea _zoomSpecific;
        private ZoomEntirePreviewArea _zoomEntire;
        private ZoomPulsePreviewArea _zoomPulse;
        private Panel _panelPreview;

        /// <summary>
        /// Raw packets of the current capture, in arrival order. They are converted into _output
        /// and written out or replaced whole by the save and load handlers.
        /// </summary>
        private List<RealtimePacketResponse> _packets = new List<RealtimePacketResponse>();
        /// <summary>
        /// Saved trigger-line positions. Index i matches item i of _cmbConfigs, and the add and
        /// remove handlers change both together to keep that pairing.
        /// </summary>
        private List<RealtimeIndices> _configs = new List<RealtimeIndices>();
        /// <summary>
        /// Gate checked first in OnPositionChanged. While false, no zoom view follows position
        /// changes.
        /// </summary>
        private bool _zooming = true;
        /// <summary>
        /// True from the first packet of a transfer until OnStop or the watchdog timeout.
        /// FailsafeThread loops only while it stays true.
        /// </summary>
        private bool _transferring;
        /// <summary>
        /// Cleared when a capture is started and set by the first live point, which turns off the
        /// preview's waiting-for-trigger state once.
        /// </summary>
        private bool _triggered;
        /// <summary>
        /// Set while OnZoomModeChanged checks the start tool itself, so the CheckedChanged events
        /// it causes do not run OnToolChanged halfway through.
        /// </summary>
        private bool _ignoreTool;
        /// <summary>
        /// Sample count of _output. OnPositionChanged uses it as the upper clamp for the window
        /// size.
        /// </summary>
        private int _datalength;
        /// <summary>
        /// SamplesRemaining of the first packet of a transfer, used as the 100% base for the
        /// progress bar.
        /// </summary>
        private uint _total;

        /// <summary>
        /// Floating tool window that holds the live preview during a capture. It cannot be closed
        /// by the user, only shown and hidden here.
        /// </summary>
        private Form _previewForm;
        private Control _parent;
        private CfmDeviceModel _model;

        /// <summary>
        /// Answer to the start request, holding full-scale value and sampling period. It is null
        /// until a capture starts or a file is loaded, and several handlers do nothing while it is
        /// null.
        /// </summary>
        private RealtimeInfoResponse _info;
        /// <summary>
        /// Samples converted from _packets by CfmOps.Convert, shared by all three zoom views and
        /// the auto-calculate event.
        /// </summary>
        private ushort[] _output;

        /// <summary>
        /// Initializes a new instance of the <see cref="RealtimeController"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="model">The model.</param>
        /// <param name="channel">The channel.</param>
        public RealtimeController(Control parent, CfmDeviceModel model, int channel)
        {
            // None of the control fields used below is assigned anywhere else in this class, so
            // this call has to run before any of them is touched.
            ReflectionCache.SetFields(this, parent);
            _delObjectParsed = new TypedEventHandler<object>(OnObjectParsedInvoked);

            // Toggling height scaling rebuilds the views only when a capture exists, because
            // InitializeRealtimeControls converts _packets and reads _info.
            _chkScaleHeight.CheckStateChanged += delegate
            {
                if (_packets.Count > 0) InitializeRealtimeControls();
            };
            _rdoModeCycle.CheckedChanged += OnZoomModeChanged;
            _rdoModeFreeze.CheckedChanged += OnZoomModeChanged;
            _rdoToolEnd.CheckedChanged += OnToolChanged;
            _rdoToolPulse.CheckedChanged += OnToolChanged;
            _rdoToolStart.CheckedChanged += OnToolChanged;
            _rdoToolTrigger.CheckedChanged += OnToolChanged;
            _btnClose.Click += OnClose;
            _btnConfigAdd.Click += OnConfigAdd;
            _btnConfigRemove.Click += OnConfigRemove;
            _cmbConfigs.SelectedIndexChanged += OnConfigChanged;
            _btnQuickZoomBigger.Click += OnQuickZoomBigger;
            _btnQuickZoomSmaller.Click += OnQuickZoomSmaller;
            _btnClear.Click += OnClear;
            _btnStart.Click += OnStart;
            _btnStop.Click += OnStop;
            _btnSendtoMonitor.Click += OnSendtoMonitor;
            _btnAutoCalculate.Click += OnAutoCalculate;
            _mSystemClose.Click += OnClose;
            _mSystemLoad.Click += OnLoadRealtimeData;
            _mSystemMonitorSelected.Click += OnSendtoMonitor;
            _mSystemMonitorAll.Click += OnSendtoAllChannels;
            _mSystemSave.Click += OnSaveRealtimeData;
            _model = model;
            _parent = parent;
            _parent.Resize += OnResized;
            // Cleans up when the hosting control goes away. If a capture session was opened, it
            // stops listening and tells the device to end real-time mode, so the device is not
            // left streaming.
            _parent.Disposed += delegate
            {
                _previewForm.Dispose();
                _failsafeEvt.Close();
                if (_model.Connected)
                {
                    _model.Connection.ObjectParsed -= OnObjectParsed;
                    if (_info != null)
                        _model.SendRealtimeEnd();
                }
            };

            // The parameter group is enabled only while the cycle mode radio is checked, and
            // follows it from then on.
            _groupParams.DataBindings.Add("Enabled", _rdoModeCycle, "Checked");
            SetInit(true);
            // Items are added as boxed ushort values because OnStart and the send handlers unbox
            // SelectedItem straight to ushort, and an unbox needs that exact type.
            for (ushort ii = 1; ii <= 8; ++ii)
                _cmbGain.Items.Add(ii);

            _zoomEntire.PositionChanged += OnPositionChanged;
            _zoomSpecific.PositionChanged += OnPositionChanged;
            _zoomPulse.PositionChanged += OnPositionChanged;
            _numSampleTime.Minimum = 1;
            _numSampleTime.Maximum = 600;
            _numSampleTime.Value = 5;
            _numTriggerLevel.Minimum = 0;
            _numTriggerLevel.Maximum = 100;
            _numTriggerLevel.Value = 3;

            _panelPreview.Dock = DockStyle.Fill;
            _previewForm = new Form();
            _previewForm.Size = new Size(200, 200);
            _previewForm.Controls.Add(_panelPreview);
            _previewForm.TopMost = true;
            _previewForm.StartPosition = FormStartPosition.CenterScreen;
            _previewForm.ShowInTaskbar = false;
            _previewForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // Cancelling every close request keeps the form alive for reuse. OnStop hides it
            // instead.
            _previewForm.FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = true; };

            _groupMode.Enabled = false;
            // Translate also fills the channel combo, so it must run before the selected channel
            // is set below.
            Translate(CfmOps.RM, ResourceManager.CultureInfo);
            _cmbGain.SelectedIndex = 0;
            // channel is 1-based. For example, channel 3 selects item 2, and channel 0 gives -1,
            // which leaves nothing selected.
            if (channel <= _cmbChannel.Items.Count)
                _cmbChannel.SelectedIndex = channel - 1;
        }

        /// <summary>
        /// Called when [start].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void OnStart(object sender, EventArgs e)
        {
            // Drops the previous capture so the new transfer starts from an empty packet list.
            _packets.Clear();
            _btnStart.Enabled = false;
            int channel = _cmbChannel.SelectedIndex + 1;
            ushort gain = (ushort)_cmbGain.SelectedItem;
            int sampletime = (int)_numSampleTime.Value;
            // The level is sent in tenths, so a displayed 3 is sent as 30 and 2.5 as 25.
            int triggerlevel = (int)Math.Round(_numTriggerLevel.Value * 10);
            // The start request runs on a pool thread, so all control values are read above on the
            // UI thread and captured.
            ThreadPool.QueueUserWorkItem(delegate
            {
                _info = _model.SendRealtimeStart(channel, gain, sampletime, triggerlevel);
                if (_info != null)
                {
                    // Removing before adding keeps one subscription when a capture is started
                    // again without an OnStop in between.
                    _model.Connection.ObjectParsed -= OnObjectParsed;
                    _model.Connection.ObjectParsed += OnObjectParsed;
                }
                // BeginInvoke can throw once the parent's handle is gone, so such failures are
                // swallowed here.
                try
                {
                    if (_info != null)
                        _parent.BeginInvoke((ThreadStart)delegate
                        {
                            _previewForm.Show();
                            SetInit(false);
                            _preview.WaitingForTrigger = true;
                            _preview.Retrieving = false;
                            _preview.MaxValue = _info.ADC_FSV;
                            _preview.Invalidate();
                        });
                    else
                        _parent.BeginInvoke((ThreadStart)(() => _btnStart.Enabled = true));
                }
                catch { }
                _triggered = false;
            });
        }

        /// <summary>
        /// Called when [stop].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnStop(object sender, EventArgs e)
        {
            // Clearing this first lets FailsafeThread leave its loop after its current wait.
            _transferring = false;
            _btnStop.Enabled = false;
            // Unsubscribing on the UI thread stops further packets from being handled before the
            // end request is sent.
            _model.Connection.ObjectParsed -= OnObjectParsed;
            _progress.Value = 0;
            ThreadPool.QueueUserWorkItem(delegate
            {
                // The end request blocks on the device, so it runs off the UI thread. The controls
                // are reset afterwards through BeginInvoke.
                _model.SendRealtimeEnd();
                try
                {
                    _parent.BeginInvoke((ThreadStart)delegate
                    {
                        _preview.WaitingForTrigger = false;
                        _preview.Invalidate();
                        _previewForm.Hide();
                        SetInit(true);
                    });
                }
                catch { }
            });
        }

        /// <summary>
        /// Parses the values.
        /// </summary>
        /// <param name="triggerlevel">The triggerlevel.</param>
        /// <param name="pretrigger">The pretrigger.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns></returns>
        private bool ParseValues(out double triggerlevel, out uint pretrigger, out uint duration, out uint timeout)
        {
            // An empty or "-" timeout, which RefreshValues writes when no pulse line is set, falls
            // back to the channel's stored external-trigger timeout. If the channel has no
            // settings, the default settings are used.
            if (!TryParse(_txtTimeout.Text, out timeout))
            {
                var settings = _model.Channels[_cmbChannel.SelectedIndex].Memory.ChannelSettings;
                if (settings != null)
                    timeout = settings.TrigExtTimeout;
                else
                    timeout = ChannelSettings.Default.TrigExtTimeout;
            }

            // The trigger level, pretrigger and duration must all parse. If any fails, every
            // output including timeout is zeroed and false tells the caller to show the
            // invalid-bounds message.
            if (!TryParse(_txtTriggerLevel2.Text, out triggerlevel) ||
                !TryParse(_txtPretrigger.Text, out pretrigger) ||
                !TryParse(_txtDuration.Text, out duration))
            {
                triggerlevel = 0;
                pretrigger = 0;
                duration = 0;
                timeout = 0;
                return false;
            }
            return true;
        }

        /// <summary>
        /// double.TryParse without a provider uses the current culture, which matches the
        /// ToString("f") used by RefreshValues.
        /// </summary>
        private static bool TryParse(string text, out double value)
        {
            return double.TryParse(text, out value);
        }
        /// <summary>
        /// Negative or fractional text fails to parse here, because the value is unsigned.
        /// </summary>
        private static bool TryParse(string text, out uint value)
        {
            return uint.TryParse(text, out value);
        }

        /// <summary>
        /// Called when [send all channels].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSendtoAllChannels(object sender, EventArgs e)
        {
            // Sends the parsed trigger settings and the selected learn gain to every channel of
            // the model on a pool thread. The confirmation is shown only when every write
            // succeeded.
            double triggerlevel;
            uint pretrigger, duration, timeout;

            if (ParseValues(out triggerlevel, out pretrigger, out duration, out timeout))
            {
                ushort learngain = (ushort)_cmbGain.SelectedItem;
                ThreadPool.QueueUserWorkItem(delegate
                {
                    if (SendUsing(triggerlevel, pretrigger, duration, timeout, learngain, _model.Channels))
                        _parent.BeginInvoke((ThreadStart)delegate
                        {
                            MessageBox.Show(CfmOps.RM.GetString("RT_msgSettingsSent"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        });
                });
            }
            else
                MessageBox.Show(CfmOps.RM.GetString("RT_msgInvalidBounds"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Sends the using.
        /// </summary>
        /// <param name="triggerlevel">The triggerlevel.</param>
        /// <param name="pretrigger">The pretrigger.</param>
        /// <param name="duration">The duration.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="learngain">The learngain.</param>
        /// <param name="channels">The channels.</param>
        /// <returns></returns>
        private bool SendUsing(double triggerlevel, uint pretrigger, uint duration, uint timeout, ushort learngain, IEnumerable<CfmChannel> channels)
        {
            // Writes device and channel settings to each channel in turn. A missing settings block
            // or a failed write makes the result false, but the loop still carries on with the
            // remaining channels, because &= evaluates both sides.
            bool result = true;
            foreach (CfmChannel channel in channels)
            {
                if (channel.CfmModel.Memory.DeviceSettings != null)
                {
                    // A clone is changed and written, so the settings held in memory are only
                    // replaced through Write.
                    IDeviceSettings settings = channel.CfmModel.Memory.DeviceSettings.Clone();
                    if (settings is DeviceSettings)
                    {
                        settings.LearnGain = learngain;
                        result &= channel.CfmModel.Write(settings);
                    }
                }
                else
                    result = false;

                if (channel.Memory.ChannelSettings != null)
                {
                    IChannelSettings settings = channel.Memory.ChannelSettings.Clone();
                    // Only this settings type gets the learn gain at channel level. Other types
                    // keep it only through the device-level write above.
                    if (settings is ChannelSettingsNT) settings.LearnGain = learngain;

                    // The level is rounded to one decimal, then the cast drops the fraction. For
                    // example, 12.37 becomes 12.4 and is written as 12.
                    settings.TrigIntStartLevel = (ushort)Math.Round(triggerlevel, 1);
                    settings.TrigPreTrigTime = pretrigger;
                    settings.TrigDurationTime = duration;
                    settings.TrigExtTimeout = timeout;
                    result &= channel.CfmModel.Write(settings);
                }
                else
                    result = false;
            }
            return result;
        }

        /// <summary>
        /// Called when [send monitor].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSendtoMonitor(object sender, EventArgs e)
        {
            double triggerlevel;
            uint pretrigger, duration, timeout;

            // The index is read on the UI thread, because the pool thread below must not touch the
            // combo box.
            int index = _cmbChannel.SelectedIndex;

            // The button stays disabled until the send has finished or failed validation, so a
            // second send cannot overlap the first.
            _btnSendtoMonitor.Enabled = false;
            if (ParseValues(out triggerlevel, out pretrigger, out duration, out timeout))
            {
                ushort learngain = (ushort)_cmbGain.SelectedItem;
                ThreadPool.QueueUserWorkItem(delegate
                {
                    CfmChannel channel = _model.Channels[index];
                    bool success = SendUsing(triggerlevel, pretrigger, duration, timeout, learngain, new CfmChannel[] { channel });
                    try
                    {
                        _parent.BeginInvoke((ThreadStart)delegate
                        {
                            if (success)
                                MessageBox.Show(CfmOps.RM.GetString("RT_msgSettingsSent"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            _btnSendtoMonitor.Enabled = true;
                        });
                    }
                    catch { }
                });
            }
            else
            {
                MessageBox.Show(CfmOps.RM.GetString("RT_msgInvalidBounds"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                _btnSendtoMonitor.Enabled = true;
            }
        }

        /// <summary>
        /// Called when [object parsed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="obj">The obj.</param>
        protected void OnObjectParsed(object sender, object obj)
        {
            // Called on the connection's thread. It only posts the object to the UI thread, where
            // OnObjectParsedInvoked handles it.
            _parent.BeginInvoke(_delObjectParsed, sender, obj);
        }

        /// <summary>
        /// Called when [object parsed invoked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="obj">The obj.</param>
        private void OnObjectParsedInvoked(object sender, object obj)
        {
            try
            {
                {
                    // A live point response goes to the preview during the waiting phase. The
                    // first point ends the waiting-for-trigger display.
                    RealtimePointResponse response = obj as RealtimePointResponse;
                    if (response != null)
                    {
                        _preview.AddPoint(response);
                        _preview.Rotate();

                        if (!_triggered)
                        {
                            _triggered = true;
                            _preview.WaitingForTrigger = false;
                        }
                    }
                }
                {
                    RealtimePacketResponse response = obj as RealtimePacketResponse;
                    if (response != null)
                    {
                        // The first packet of a transfer records the total sample count, switches
                        // the preview to retrieving mode and starts the watchdog thread.
                        if (!_transferring)
                        {
                            _transferring = true;
                            _total = response.SamplesRemaining;
                            _preview.ClearPoints();
                            _preview.Retrieving = true;
                            new Thread(FailsafeThread)
                            {
                                Name = "RealtimeController.FailsafeThread",
                                IsBackground = true,
                                Priority = ThreadPriority.Lowest
                            }.Start();
                        }
                        _preview.Rotate();

                        // Each packet is acknowledged with its remaining count, which the device
                        // needs before it sends the next packet.
                        _model.SendRealtimeAck(response.SamplesRemaining);
                        // Progress counts down from the first packet. For example, with _total
                        // 2000 and 500 remaining, 500*100/2000 is 25, so the bar shows 75.
                        _progress.Value = 100 - (int)(response.SamplesRemaining * 100 / _total);
                        _packets.Add(response);

                        // The last packet ends the session, stamps the capture time and builds the
                        // zoom views from all collected packets.
                        if (response.SamplesRemaining == 0)
                        {
                            OnStop(null, null);
                            _txtTimestamp.Text = DateTime.Now.ToString();
                            InitializeRealtimeControls();
                        }
                        // Resets the watchdog's 5 second wait for the next packet.
                        _failsafeEvt.Set();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Called when [failsafe thread].
        /// </summary>
        private void FailsafeThread()
        {
            try
            {
                // Each wait is ended by a packet through _failsafeEvt.Set. If 5 seconds pass
                // without one, the session is stopped on the UI thread and the user can choose to
                // build the views from the packets received so far.
                while (_transferring)
                {
                    // if the packet doesn't come back in 5 seconds have the user restart
                    if (!_failsafeEvt.WaitOne(5000, false))
                    {
                        // Cleared here as well as in OnStop, so this loop ends at once instead of
                        // waiting for the posted OnStop to run.
                        _transferring = false;
                        _parent.BeginInvoke((ThreadStart)delegate
                        {
                            OnStop(null, null);
                            if (MessageBox.Show(CfmOps.RM.GetString("RT_msgRecover"),
                                   "ForceView", MessageBoxButtons.YesNoCancel,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                _txtTimestamp.Text = DateTime.Now.ToString();
                                InitializeRealtimeControls();
                            }
                        });
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets the init.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        private void SetInit(bool enabled)
        {
            // true gives the idle state, where capture parameters are editable and only Start is
            // enabled. false gives the capturing state, where only Stop is enabled.
            _cmbGain.Enabled = enabled;
            _numTriggerLevel.Enabled = enabled;
            _numSampleTime.Enabled = enabled;
            _cmbChannel.Enabled = enabled;
            _btnStart.Enabled = enabled;
            _btnStop.Enabled = !enabled;
        }

        /// <summary>
        /// Refreshes the values.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        protected void RefreshValues(object sender, MouseEventArgs e)
        {
            // Shows trigger values only when the start, end and trigger lines are all set. Timeout
            // also needs the pulse line, otherwise "-" is shown. Sample counts are converted to
            // milliseconds with the capture's sampling period.
            if (_info != null)
            {
                double triggerlevel;
                int pretrigger, duration, timeout;
                _zoomSpecific.ExtractValues(out triggerlevel, out pretrigger, out duration, out timeout);
                ulong us = _info.SamplingPeriod;
                TriggerLine selected = _zoomSpecific.SelectedTriggerLines;
                if (CommOps.Contains(TriggerLine.Start, selected) &&
                    CommOps.Contains(TriggerLine.End, selected) &&
                    CommOps.Contains(TriggerLine.Trigger, selected))
                {
                    _txtPretrigger.Text = SampleToMilliseconds(pretrigger, us).ToString();
                    _txtDuration.Text = SampleToMilliseconds(duration, us).ToString();
                    _txtTriggerLevel2.Text = triggerlevel.ToString("f");
                    if (CommOps.Contains(TriggerLine.Pulse, selected))
                    {
                        _txtTimeout.Text = SampleToMilliseconds(timeout, us).ToString();
                    }
                    else
                        _txtTimeout.Text = "-";
                }
                else
                {
                    _txtPretrigger.Text = "-";
                    _txtDuration.Text = "-";
                    _txtTriggerLevel2.Text = "-";
                    _txtTimeout.Text = "-";
                }
            }
        }

        /// <summary>
        /// Called when [position changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Talrenix.Imaging.HightlightEventArgs"/> instance containing the event data.</param>
        protected void OnPositionChanged(object sender, HightlightEventArgs e)
        {
            // Every zoom change passes through here. The window size is clamped to at least 10
            // samples and at most the capture length, so if the capture has fewer than 10 samples
            // the later clamp wins.
            if (!_zooming) return;
            int size = e.Count;
            if (size < 10) size = 10;
            if (size > _datalength) size = _datalength;
            _zoomEntire.Index = e.StartIndex;
            _zoomEntire.Count = size;
            _zoomEntire.Invalidate();
            _zoomPulse.Index = e.StartIndex;
            _zoomPulse.Count = size;
            _zoomPulse.Invalidate();
            // A frozen detailed view keeps its window while the overview and pulse views still
            // move.
            if (!_zoomSpecific.Freeze)
            {
                _zoomSpecific.Index = e.StartIndex;
                _zoomSpecific.Count = size;
                // The sender type chooses which lines are loaded. An int sender comes from Center
                // and loads only the selected configuration.
                PositionLoadConfig(sender);
                _zoomSpecific.Invalidate();
            }
        }

        /// <summary>
        /// Initializes the realtime controls.
        /// </summary>
        protected void InitializeRealtimeControls()
        {
            int adc;

            // Converts all packets into one sample array. adc receives a value that is used as the
            // vertical scale only when height scaling is checked, otherwise the full-scale value
            // is used.
            CfmOps.Convert(_packets, out _output, out adc);
            if (!_chkScaleHeight.Checked)
                adc = (int)_info.ADC_FSV;
            _zoomEntire.Initialize(_output, adc, _info.SamplingPeriod);
            _zoomPulse.Initialize(_output);
            _zoomSpecific.Initialize(_output, adc, _info.ADC_FSV, _info.SamplingPeriod);

            _zoomSpecific.Invalidate();
            _zoomPulse.Invalidate();
            _zoomEntire.Invalidate();

            // Removing before adding keeps one MouseMove subscription however often the views are
            // rebuilt.
            _zoomSpecific.MouseMove -= RefreshValues;
            _zoomSpecific.MouseMove += RefreshValues;

            // Must be set before OnPositionChanged below, which clamps the window size to it.
            _datalength = _output.Length;
            _groupMode.Enabled = true;
            OnZoomModeChanged(null, null);
            // Starts with the whole capture visible, from sample 0 over all _datalength samples.
            OnPositionChanged(null, new HightlightEventArgs(0, _datalength));
        }

        /// <summary>
        /// Called when [auto calculate].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnAutoCalculate(object sender, EventArgs e)
        {
			if (AutoCalculateRequested != null)
			{
				AutoCalculateRequested(this, new Pair<IList<ushort>, RealtimeInfoResponse>(_output, _info));
			}
        }

        /// <summary>
        /// Fills the three trigger fields and then follows the same path as the Send to Monitor
        /// button. The timeout is still taken from its text box or the stored fallback.
        /// </summary>
        public void SendToMonitor(int trigger, int pretrigger, int duration)
        {
            _txtTriggerLevel2.Text = trigger.ToString();
            _txtPretrigger.Text = pretrigger.ToString();
            _txtDuration.Text = duration.ToString();
            OnSendtoMonitor(null, null);
        }

        /// <summary>
        /// Called when [save realtime data].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void OnSaveRealtimeData(object sender, EventArgs e)
        {
            // Saving needs capture info. The timestamp text is parsed back with the current
            // culture, the same culture DateTime.Now.ToString used to write it.
            if (_info != null)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "Real-time File|*.realtime";
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        DateTime dt = DateTime.Parse(_txtTimestamp.Text);
                        CfmFiles.SaveRealtime(dialog.FileName, _txtDescription.Text, dt, _info, _packets, _configs);
                    }
                }
            }
        }

        /// <summary>
        /// Called when [load realtime data].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void OnLoadRealtimeData(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Real-time File|*.realtime";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    DateTime time;
                    string description;
                    // Loading replaces the info, packets and configurations together, so the views
                    // built next match the file.
                    CfmFiles.LoadRealtime(dialog.FileName, out time, out description, out _info, out _packets, out _configs);
                    RealtimeLoaded(time, description);
                    InitializeRealtimeControls();
                }
            }
        }

        /// <summary>
        /// Called when [resized].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnResized(object sender, EventArgs e)
        {
            // Reapplies the current detailed window so the views are clamped and redrawn at the
            // new size.
            OnPositionChanged(null, new HightlightEventArgs(_zoomSpecific.Index, _zoomSpecific.Count));
        }

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        public void Reload()
        {
            // Reloads the trigger lines currently on the detailed view.
            _zoomSpecific.Load(_zoomSpecific.CurrentIndices);
        }

        /// <summary>
        /// Called when [tool changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnToolChanged(object sender, EventArgs e)
        {
            // Each tool sets a cursor and which trigger line the detailed view edits. The trigger
            // tool keeps the previous ToolIndex. The handler runs for both the unchecked and the
            // newly checked radio, and the if-chain always acts on whichever one is checked.
            if (_ignoreTool) return;
            if (_rdoToolEnd.Checked)
                _zoomSpecific.Cursor = Cursors.PanWest;
            else if (_rdoToolPulse.Checked)
                _zoomSpecific.Cursor = Cursors.PanEast;
            else if (_rdoToolStart.Checked)
                _zoomSpecific.Cursor = Cursors.PanEast;
            else if (_rdoToolTrigger.Checked)
                _zoomSpecific.Cursor = Cursors.PanSouth;

            if (_rdoToolEnd.Checked)
            {
                _zoomSpecific.ToolIndex = 2;
                _zoomSpecific.TriggerLines = TriggerLine.End;
            }
            else if (_rdoToolPulse.Checked)
            {
                _zoomSpecific.ToolIndex = 0;
                _zoomSpecific.TriggerLines = TriggerLine.Pulse;
            }
            else if (_rdoToolStart.Checked)
            {
                _zoomSpecific.ToolIndex = 1;
                _zoomSpecific.TriggerLines = TriggerLine.Start;
            }
            else if (_rdoToolTrigger.Checked)
                _zoomSpecific.TriggerLines = TriggerLine.Trigger;
            _zoomSpecific.Invalidate();
        }

        /// <summary>
        /// Translates the specified resources.
        /// </summary>
        /// <param name="resources">The resources.</param>
        /// <param name="culture">The culture.</param>
        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            // Only this first lookup passes the culture. The rest use the resource manager's
            // default lookup.
            _btnClear.Text = resources.GetString("MDI_Clear", culture);
            _btnClose.Text = resources.GetString("UM_Close");
            _btnSendtoMonitor.Text = resources.GetString("RT_SendToMonitor");
            _btnStart.Text = resources.GetString("ATC_Start");
            _btnStop.Text = resources.GetString("ATC_Stop");
            _groupConfigs.Text = resources.GetString("RT_Configurations");
            _groupEntire.Text = resources.GetString("RT_CompleteCapture");
            _groupInfo.Text = resources.GetString("RT_SignatureInfo");
            _groupInit.Text = resources.GetString("RT_Initialization");
            _groupMode.Text = resources.GetString("set_MI_Mode");
            _groupParams.Text = resources.GetString("RT_Parameters");
            _groupRealtimeInfo.Text = resources.GetString("RT_RealtimeInfo");
            _groupZoom.Text = resources.GetString("RT_Zoom");
            _groupOptions.Text = resources.GetString("RT_Options");
            _lblDescription.Text = resources.GetString("RT_Description");
            _lblDuration.Text = resources.GetString("set_MI_Duration") + " (ms)";
            _lblGain.Text = resources.GetString("RT_Gain");
            _lblPretrigger.Text = resources.GetString("set_SC_PreTrigger") + " (ms)";
            _lblSampleTime.Text = resources.GetString("RT_SampleTime");
            _lblTimeout.Text = resources.GetString("set_SC_Timeout") + " (ms)";
            _lblTimestamp.Text = resources.GetString("LC_DateTime");
            _lblTriggerLevel1.Text = resources.GetString("RT_TriggerLevel");
            _lblTriggerLevel2.Text = resources.GetString("RT_TriggerLevel") + " (%)";
            _mSystem.Text = resources.GetString("MDI_System");
            _mSystemClose.Text = resources.GetString("UM_Close");
            _mSystemLoad.Text = resources.GetString("RT_LoadData") + " ...";
            _mSystemMonitor.Text = resources.GetString("RT_SendToMonitor");
            _mSystemMonitorAll.Text = resources.GetString("LV_AllChannels");
            _mSystemMonitorSelected.Text = resources.GetString("LV_SelectedChannel");
            _mSystemSave.Text = resources.GetString("RT_SaveData") + " ...";
            _rdoModeCycle.Text = resources.GetString("RT_ParameterSelect");
            _rdoModeFreeze.Text = resources.GetString("RT_Freeze");
            _rdoToolEnd.Text = resources.GetString("RT_End");
            _rdoToolPulse.Text = resources.GetString("RT_Pulse");
            _rdoToolStart.Text = resources.GetString("ATC_Start");
            _rdoToolTrigger.Text = resources.GetString("RT_Trigger");
            _chkScaleHeight.Text = resources.GetString("RT_ScaleHeight");
            _parent.Text = resources.GetString("MDI_MonitorRealtime");
            _previewForm.Text = resources.GetString("RT_CapturePreview");
            // Adds one "Channel n" entry per model channel not yet listed. Existing entries are
            // kept, so calling this again does not duplicate them.
            while (_cmbChannel.Items.Count < _model.Channels.Count)
                _cmbChannel.Items.Add(CfmOps.RM.GetString("LV_Channel") + " " + (_cmbChannel.Items.Count + 1).ToString());
        }

        private void PositionLoadConfig(object o)
        {
            // An int sender means a single configuration was chosen, so only that entry is loaded.
            // Otherwise all saved configurations are shown, or the current lines when there are
            // none.
            if (o is int)
            {
                int index = _cmbConfigs.SelectedIndex;
                _zoomSpecific.Load(_configs[index]);
            }
            else if (_configs.Count > 0)
                _zoomSpecific.Load(_configs);
            else
                _zoomSpecific.Load(_zoomSpecific.CurrentIndices);
        }

        private void RealtimeLoaded(DateTime time, string description)
        {
            // Rebuilds the combo as 1..n to match the loaded _configs. Initialization is disabled
            // so a new capture is not started over loaded data.
            _cmbConfigs.Items.Clear();
            for (int ii = 1; ii <= _configs.Count; ++ii)
                _cmbConfigs.Items.Add(ii);
            _txtTimestamp.Text = time.ToString();
            _txtDescription.Text = description;
            _groupInit.Enabled = false;
        }
        private void OnClear(object sender, EventArgs e)
        {
            // Clears the trigger lines on the detailed view only. Saved configurations are kept.
            _zoomSpecific.ResetLines();
        }

        /// <summary>
        /// Handles both mode radios, so it runs for the unchecked one too. Each run first removes
        /// the mouse-up hook and resets lines, freeze and cursor, so only one subscription and one
        /// mode's state remain.
        /// </summary>
        private void OnZoomModeChanged(object sender, EventArgs e)
        {
            _zoomSpecific.MouseUp -= OnAreaCycleMouseUp;
            _zoomSpecific.TriggerLines = TriggerLine.None;
            _zoomSpecific.Freeze = false;
            _zoomEntire.Freeze = false;
            _zoomSpecific.Cursor = System.Windows.Forms.Cursors.Default;

            if (_rdoModeCycle.Checked)
            {
                // Selects the start tool without OnToolChanged reacting to the intermediate check
                // events, then applies the tool once below.
                _ignoreTool = true;
                _zoomSpecific.ToolIndex = 1;
                _rdoToolStart.Checked = true;
                _ignoreTool = false;
                // In cycle mode, each mouse-up on the detailed view moves on to the next line
                // tool.
                _zoomSpecific.MouseUp += OnAreaCycleMouseUp;
                OnToolChanged(null, null);
            }
            else if (_rdoModeFreeze.Checked)
            {
                _zoomSpecific.Freeze = true;
                _zoomEntire.Freeze = true;
            }
        }

        private void OnAreaCycleMouseUp(object sender, MouseEventArgs e)
        {
            // Cycles pulse, start, end, trigger and back to pulse. Each Checked change runs
            // OnToolChanged, which updates the cursor and the active line.
            if (_rdoToolPulse.Checked)
                _rdoToolStart.Checked = true;
            else if (_rdoToolStart.Checked)
                _rdoToolEnd.Checked = true;
            else if (_rdoToolEnd.Checked)
                _rdoToolTrigger.Checked = true;
            else if (_rdoToolTrigger.Checked)
                _rdoToolPulse.Checked = true;
        }

        private void OnQuickZoomBigger(object sender, EventArgs e)
        {
            // Halves the window around its centre. For example, index 100 and count 400, centred
            // on 300, become index 200 and count 200, still centred on 300.
            int count = _zoomSpecific.Count / 2;
            int index = _zoomSpecific.Index + _zoomSpecific.Count / 4;
            OnPositionChanged(null, new HightlightEventArgs(index, count));
        }

        private void OnQuickZoomSmaller(object sender, EventArgs e)
        {
            // Doubles the window around its centre. For example, index 100 and count 400 become
            // -100 and 800. A negative start is moved to 0 and the count is reduced by the
            // overshoot to 700, then capped at the capture length.
            int index = _zoomSpecific.Index - _zoomSpecific.Count / 2;
            int count = _zoomSpecific.Count * 2;
            if (index < 0)
            {
                count += index;
                index = 0;
                if (count > _datalength)
                    count = _datalength;
            }
            OnPositionChanged(null, new HightlightEventArgs(index, count));
        }

        private void OnConfigChanged(object sender, EventArgs e)
        {
            // Centres the views on the chosen configuration and refreshes the text fields for it.
            int index = _cmbConfigs.SelectedIndex;
            Center(_configs[index]);
            RefreshValues(null, null);
        }

        private void Center(RealtimeIndices config)
        {
            int zoomStart, zoomCount;
            zoomStart = config.Start;
            // Shows the configuration in a window twice its length. For example, Start 1000 and
            // End 1200 give start 900 and count 400. The int sender makes PositionLoadConfig load
            // only the selected configuration.
            zoomCount = config.End - config.Start;
            zoomStart -= zoomCount / 2;
            zoomCount *= 2;
            OnPositionChanged(zoomStart, new HightlightEventArgs(zoomStart, zoomCount));
        }

        private void OnConfigRemove(object sender, EventArgs e)
        {
            int index = _cmbConfigs.SelectedIndex;
            // The list and combo entries are removed at the same index. The previous entry is then
            // selected, for example index 1 after removing index 2, and the lines are cleared when
            // none remain.
            if (index > -1 && MessageBox.Show(CfmOps.RM.GetString("msg_SureRemoveRtConfig"), "ForceView",
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _configs.RemoveAt(index);
                _cmbConfigs.Items.RemoveAt(index);
                if (--index < 0) index = 0;
                if (index < _cmbConfigs.Items.Count)
                    _cmbConfigs.SelectedIndex = index;
                if (_cmbConfigs.Items.Count == 0)
                    _zoomSpecific.ResetLines();
            }
        }

        private void OnConfigAdd(object sender, EventArgs e)
        {
            RealtimeIndices config = _zoomSpecific.CurrentIndices;
            // A configuration whose Start is 0 or that is already in the list is not stored.
            if (config.Start != 0 && !_configs.Contains(config))
            {
                _configs.Add(config);
                _cmbConfigs.Items.Add(_cmbConfigs.Items.Count + 1);
                // OnConfigChanged is detached while the new item is selected, so adding does not
                // recenter the view.
                _cmbConfigs.SelectedIndexChanged -= OnConfigChanged;
                _cmbConfigs.SelectedIndex = _cmbConfigs.Items.Count - 1;
                _cmbConfigs.SelectedIndexChanged += OnConfigChanged;
            }
        }

        private void OnClose(object sender, EventArgs e)
        {
            // Disposing the top-level form also disposes the parent, which raises its Disposed
            // handler from the constructor.
            _parent.TopLevelControl.Dispose();
        }

        internal static ulong SampleToMilliseconds(int samples, ulong microsecondsPerSample)
        {
            // Samples times microseconds per sample, divided by 1000 with integer division. For
            // example, 250 samples at 200 µs give 50000 / 1000 = 50 ms.
            return (ulong)(samples * (long)microsecondsPerSample) / 1000;
        }
    }
}
