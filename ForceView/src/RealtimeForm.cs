/*
 * Builds the realtime monitor window of one channel in code: nine groups of inputs, previews and
 * buttons plus a System menu, laid out by the shared Group helper. It then hands the form to a
 * RealtimeController for the model and channel. The form keeps that controller. When the
 * controller asks for auto calculation with a capture, the form shows the easy realtime dialog
 * modally and passes the trigger, pretrigger and duration chosen there back through SendToMonitor.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Controller;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;

namespace ForceView
{
    /// <summary>
    /// The realtime monitor of a channel: the controls RealtimeController binds by name. Its
    /// auto calculation opens the easy realtime window, whose values it sends to the monitor.
    /// </summary>
    public class RealtimeForm : Form
    {
        private readonly MenuStrip _menu = new MenuStrip();
        private readonly ToolStripMenuItem _mSystem = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _mSystemLoad = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _mSystemSave = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _mSystemMonitor = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _mSystemMonitorSelected = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _mSystemMonitorAll = new ToolStripMenuItem();
        private readonly ToolStripMenuItem _mSystemClose = new ToolStripMenuItem();
        private readonly GroupBox _groupInit = new GroupBox();
        private readonly GroupBox _groupInfo = new GroupBox();
        private readonly GroupBox _groupEntire = new GroupBox();
        private readonly GroupBox _groupRealtimeInfo = new GroupBox();
        private readonly GroupBox _groupZoom = new GroupBox();
        private readonly GroupBox _groupMode = new GroupBox();
        private readonly GroupBox _groupParams = new GroupBox();
        private readonly GroupBox _groupConfigs = new GroupBox();
        private readonly GroupBox _groupOptions = new GroupBox();
        private readonly CheckBox _chkScaleHeight = new CheckBox { Width = 230 };
        private readonly Button _btnClear = new Button();
        private readonly Button _btnClose = new Button { Location = new Point(877, 662) };
        private readonly Button _btnConfigAdd = new Button { Width = 65 };
        private readonly Button _btnConfigRemove = new Button { Width = 65 };
        private readonly Button _btnStart = new Button { Width = 110 };
        private readonly Button _btnStop = new Button { Width = 110 };
        private readonly Button _btnSendtoMonitor = new Button { Width = 120 };
        private readonly Button _btnQuickZoomSmaller = new Button { Text = "-" };
        private readonly Button _btnQuickZoomBigger = new Button { Text = "+" };
        private readonly Button _btnAutoCalculate = new Button { Width = 110 };
        private readonly ProgressBar _progress = new ProgressBar { Width = 230 };
        private readonly ComboBox _cmbConfigs = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 };
        private readonly ComboBox _cmbGain = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
        private readonly ComboBox _cmbChannel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 230 };
        private readonly Label _lblTriggerLevel1 = new Label();
        private readonly Label _lblSampleTime = new Label();
        private readonly Label _lblGain = new Label();
        private readonly Label _lblTimeout = new Label { Width = 120 };
        private readonly Label _lblDuration = new Label { Width = 120 };
        private readonly Label _lblPretrigger = new Label { Width = 120 };
        private readonly Label _lblTriggerLevel2 = new Label { Width = 120 };
        private readonly Label _lblTimestamp = new Label();
        private readonly Label _lblDescription = new Label();
        private readonly NumericUpDown _numSampleTime = new NumericUpDown();
        private readonly NumericUpDown _numTriggerLevel = new NumericUpDown { DecimalPlaces = 1 };
        private readonly TextBox _txtDuration = new TextBox { Width = 80 };
        private readonly TextBox _txtPretrigger = new TextBox { Width = 80 };
        private readonly TextBox _txtTriggerLevel2 = new TextBox { Width = 80 };
        private readonly TextBox _txtTimeout = new TextBox { Width = 80 };
        private readonly TextBox _txtTimestamp = new TextBox { Width = 120 };
        private readonly TextBox _txtDescription = new TextBox { Width = 230 };
        private readonly RadioButton _rdoModeCycle = new RadioButton { Width = 230 };
        private readonly RadioButton _rdoModeFreeze = new RadioButton { Width = 110 };
        private readonly RadioButton _rdoToolEnd = new RadioButton { Width = 110 };
        private readonly RadioButton _rdoToolStart = new RadioButton { Width = 110 };
        private readonly RadioButton _rdoToolPulse = new RadioButton { Width = 110 };
        private readonly RadioButton _rdoToolTrigger = new RadioButton { Width = 110 };
        private readonly RealtimePreview _preview = new RealtimePreview { Dock = DockStyle.Fill };
        /// <summary>
        /// Each 670-wide preview area is too wide to share a row of the 686-wide zoom group, so the
        /// specific and pulse views stack and the two quick zoom buttons wrap below them.
        /// </summary>
        private readonly ZoomSpecificPreviewArea _zoomSpecific = new ZoomSpecificPreviewArea { Size = new Size(670, 250) };
        private readonly ZoomEntirePreviewArea _zoomEntire = new ZoomEntirePreviewArea { Size = new Size(670, 90) };
        private readonly ZoomPulsePreviewArea _zoomPulse = new ZoomPulsePreviewArea { Size = new Size(670, 60) };
        private readonly Panel _panelPreview = new Panel();
        private readonly RealtimeController _controller;

        public RealtimeForm(CfmDeviceModel model, int channel)
        {
            // The System menu holds Load, Save, a Monitor submenu with Selected and All, a
            // separator and Close; the items get no text here.
            _mSystemMonitor.DropDownItems.AddRange(new ToolStripItem[] { _mSystemMonitorSelected, _mSystemMonitorAll });
            _mSystem.DropDownItems.AddRange(new ToolStripItem[] { _mSystemLoad, _mSystemSave, _mSystemMonitor, new ToolStripSeparator(), _mSystemClose });
            _menu.Items.Add(_mSystem);
            _panelPreview.Controls.Add(_preview);
            // Only these three captions are taken from the string table in this form; the other
            // controls get no text here.
            _btnAutoCalculate.Text = Program.RM.GetString("RT_AutoCalculate");
            _btnConfigAdd.Text = Program.RM.GetString("UM_Add");
            _btnConfigRemove.Text = Program.RM.GetString("UM_Remove");
            // Each left-column group starts 4 pixels below the one above: y is the previous y plus
            // its height plus 4, so 28+200+4 = 232, 232+110+4 = 346, and so on down to 608. The
            // right column at x 266 works the same way: 28+120+4 = 152 and 152+380+4 = 536. It
            // ends at 656, just above the close button at y 662.
            Controls.AddRange(new Control[]
            {
                Group(_groupInit, 8, 28, 250, 200, _cmbChannel, _lblGain, _cmbGain, _lblSampleTime, _numSampleTime, _lblTriggerLevel1, _numTriggerLevel, _btnStart, _btnStop, _progress),
                Group(_groupInfo, 8, 232, 250, 110, _lblTimestamp, _txtTimestamp, _lblDescription, _txtDescription),
                Group(_groupMode, 8, 346, 250, 85, _rdoModeCycle, _rdoModeFreeze, _btnAutoCalculate),
                Group(_groupParams, 8, 435, 250, 110, _rdoToolPulse, _rdoToolStart, _rdoToolEnd, _rdoToolTrigger, _btnClear),
                Group(_groupConfigs, 8, 549, 250, 55, _cmbConfigs, _btnConfigAdd, _btnConfigRemove),
                Group(_groupOptions, 8, 608, 250, 50, _chkScaleHeight),
                Group(_groupEntire, 266, 28, 686, 120, _zoomEntire),
                Group(_groupZoom, 266, 152, 686, 380, _zoomSpecific, _zoomPulse, _btnQuickZoomBigger, _btnQuickZoomSmaller),
                Group(_groupRealtimeInfo, 266, 536, 686, 120, _lblTriggerLevel2, _txtTriggerLevel2, _lblPretrigger, _txtPretrigger, _lblDuration, _txtDuration, _lblTimeout, _txtTimeout, _btnSendtoMonitor),
                _btnClose,
                _menu,
            });
            MainMenuStrip = _menu;
            // A width of 960 leaves 8 pixels to the right of the right column (266 + 686 = 952),
            // matching the 8 pixels the left column keeps on its left.
            ClientSize = new Size(960, 692);
            StartPosition = FormStartPosition.CenterScreen;
            // The controller is kept in a field because the auto calculation handler sends its
            // results back through it. The handler is attached only after the controller is built.
            _controller = new RealtimeController(this, model, channel);
            _controller.AutoCalculateRequested += OnAutoCalculateRequested;
        }

        /// <summary>Places the controls of a group from left to right, wrapping at its width.</summary>
        internal static GroupBox Group(GroupBox group, int x, int y, int width, int height, params Control[] controls)
        {
            // The flow panel fills the group and wraps controls at its width. In a 250-wide group,
            // one 230-wide control such as _cmbChannel or _progress takes a row alone, while two
            // 110-wide buttons share one. The same group is returned so calls can sit inline in an
            // AddRange list, as here and in ProfilerForm.
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill };
            flow.Controls.AddRange(controls);
            group.Controls.Add(flow);
            group.SetBounds(x, y, width, height);
            return group;
        }

        /// <summary>
        /// Both parts of the capture go to EasyRealtimeForm exactly as the controller delivered
        /// them.
        /// </summary>
        private void OnAutoCalculateRequested(object sender, Pair<IList<ushort>, RealtimeInfoResponse> capture)
        {
            // The dialog is modal and owned by this window, and the using block disposes it on
            // every outcome.
            using (var easy = new EasyRealtimeForm(capture.A, capture.B))
            {
                // Only OK leads to SendToMonitor; cancelling or closing the dialog sends nothing.
                if (easy.ShowDialog(this) == DialogResult.OK)
                {
                    int trigger, pretrigger, duration;
                    // The values are read from the dialog's controller before the using block
                    // disposes the dialog, then sent in the order trigger, pretrigger, duration.
                    easy.Controller.ExtractValues(out trigger, out pretrigger, out duration);
                    _controller.SendToMonitor(trigger, pretrigger, duration);
                }
            }
        }
    }
}
