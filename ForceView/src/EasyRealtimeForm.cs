/*
 * Builds the easy realtime dialog in code: a curve view on the left, curve extraction inputs above
 * calculated values on the right, and a Close button, all with translated text. The constructor
 * lays out every control at fixed pixel positions. Only then does it create the
 * EasyRealtimeController, which receives the form, the points and the realtime info.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Controller;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Protocol;

namespace ForceView
{
    /// <summary>
    /// The easy realtime window: the controls EasyRealtimeController binds by name. Send to
    /// Monitor closes it with OK, so the realtime window sends the calculated values.
    /// </summary>
    public class EasyRealtimeForm : Form
    {
        /// <summary>
        /// Left 8 plus width 560 plus a gap of 8 puts the right-hand groups at x 576.
        /// </summary>
        private readonly OverlappedCurve _ovcurve = new OverlappedCurve { Location = new Point(8, 8), Size = new Size(560, 420) };
        /// <summary>
        /// Because DialogResult is OK, a click closes a modally shown form with OK and needs no
        /// handler.
        /// </summary>
        private readonly Button _btnSendToMonitor = new Button { Width = 180, DialogResult = DialogResult.OK };
        /// <summary>
        /// With the default button size of 75 by 23, this ends at x 768 and y 428, 8 pixels inside
        /// the 776 by 436 client area.
        /// </summary>
        private readonly Button _btnClose = new Button { Location = new Point(693, 405), DialogResult = DialogResult.Cancel };
        private readonly Button _btnAutoCalc = new Button { Width = 180 };
        private readonly Button _btnFindCurves = new Button { Width = 180 };
        /// <summary>
        /// The three value boxes are read-only: the user can't type in them, and only code sets
        /// their text.
        /// </summary>
        private readonly TextBox _txtTriggerLevel = new TextBox { Width = 60, ReadOnly = true };
        private readonly TextBox _txtPreTrigger = new TextBox { Width = 60, ReadOnly = true };
        private readonly TextBox _txtDuration = new TextBox { Width = 60, ReadOnly = true };
        private readonly Label _lblPreTrigger = new Label { Width = 110 };
        private readonly Label _lblDuration = new Label { Width = 110 };
        private readonly Label _lblTriggerLevel = new Label { Width = 110 };
        private readonly Label _lblExtractEnd = new Label { Width = 110 };
        private readonly Label _lblExtractTrigger = new Label { Width = 110 };
        private readonly Label _lblExtractStart = new Label { Width = 110 };
        private readonly Label _lblExtractMinSamples = new Label { Width = 110 };
        private readonly GroupBox _grpValues = new GroupBox();
        private readonly GroupBox _grpCurveExtract = new GroupBox();
        /// <summary>
        /// Maximum is set before Value in each initializer. NumericUpDown's default Maximum is 100,
        /// so setting a start value above that first would throw ArgumentOutOfRangeException, as
        /// would any value below the default Minimum of 0.
        /// </summary>
        private readonly NumericUpDown _numEndWrap = new NumericUpDown { Width = 60, Maximum = 1000, Value = CurveExtract.EndWrap };
        private readonly NumericUpDown _numStartWrap = new NumericUpDown { Width = 60, Maximum = 1000, Value = CurveExtract.StartWrap };
        private readonly NumericUpDown _numTrigger = new NumericUpDown { Width = 60, Maximum = 100, Value = CurveExtract.Threshold };
        private readonly NumericUpDown _numMinSamples = new NumericUpDown { Width = 60, Maximum = 100000, Value = CurveExtract.MinimumSamples };

        public EasyRealtimeForm(IList<ushort> points, RealtimeInfoResponse info)
        {
            _grpCurveExtract.Text = Program.RM.GetString("RT_CurveExtract");
            _lblExtractStart.Text = Program.RM.GetString("RT_StartWrap");
            _lblExtractEnd.Text = Program.RM.GetString("RT_EndWrap");
            // Units are appended after translation, outside the resource strings.
            _lblExtractTrigger.Text = Program.RM.GetString("RT_Threshold") + " (%)";
            _lblExtractMinSamples.Text = Program.RM.GetString("RT_MinSamples");
            _btnFindCurves.Text = Program.RM.GetString("RT_FindCurves");
            _grpValues.Text = Program.RM.GetString("RT_Parameters");
            _lblTriggerLevel.Text = Program.RM.GetString("RT_TriggerLevel") + " (%)";
            _lblPreTrigger.Text = Program.RM.GetString("RT_PreTrigger") + " (ms)";
            _lblDuration.Text = Program.RM.GetString("set_MI_Duration") + " (ms)";
            _btnAutoCalc.Text = Program.RM.GetString("RT_AutoCalculate");
            _btnSendToMonitor.Text = Program.RM.GetString("RT_SendToMonitor");
            _btnClose.Text = Program.RM.GetString("UM_Close");
            // The extract group spans y 8 to 188 and the values group starts at 192, leaving a 4
            // pixel gap; 576 plus the group width of 192 plus 8 gives the client width of 776.
            Controls.AddRange(new Control[]
            {
                _ovcurve,
                RealtimeForm.Group(_grpCurveExtract, 576, 8, 192, 180, _lblExtractStart, _numStartWrap, _lblExtractEnd, _numEndWrap, _lblExtractTrigger, _numTrigger, _lblExtractMinSamples, _numMinSamples, _btnFindCurves),
                RealtimeForm.Group(_grpValues, 576, 192, 192, 180, _btnAutoCalc, _lblTriggerLevel, _txtTriggerLevel, _lblPreTrigger, _txtPreTrigger, _lblDuration, _txtDuration, _btnSendToMonitor),
                _btnClose,
            });
            Text = Program.RM.GetString("RT_AutoCalculate");
            ClientSize = new Size(776, 436);
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = _btnClose;
            // Created last, once every control exists and sits in Controls.
            Controller = new EasyRealtimeController(this, points, info);
        }

        public EasyRealtimeController Controller { get; private set; }
    }
}
