/*
 * Binds one settings page to a channel's signature-analysis settings. The constructor sets up the
 * numeric boxes, fills the slope list and ties each region's limit boxes to that region's check
 * box. Setup adapts the page to the device type, LoadValues copies settings into the controls,
 * UpdateValues writes them back, and Export lists label and value pairs. The recalculation rate is
 * loaded and stored only when the device type recorded by Setup is Cfm2100.
 */
using System;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Controller
{
    /// <summary>
    /// Signature analysis page of the horizontal/vertical region style: alignment height and slope,
    /// the peak check with its samples to average, the horizontal region between two force limits
    /// and the vertical region between two time limits, in percent, and on a Cfm2100 the target
    /// recalculation rate.
    /// </summary>
    public class SignatureAnalysisController : ControllerBase
    {
        ComboBox _cbSlope;
        NumericUpDown _numHeight, _numSamples, _numHCutoff1, _numHCutoff2, _numVCutoff1, _numVCutoff2, _numTRecalc;
        Label _lblSamples, _lblSlope, _lblHeight, _lblPeak, _lblAlignment, _lblHRegion, _lblHCutoff, _lblHLimit1, _lblHLimit2, _lblVRegion, _lblVCutoff, _lblVLimit1, _lblVLimit2, _lblTargRecalc;
        CheckBox _chkPeak, _chkHRegion, _chkVRegion;
        Panel _pnl3g, _pnl3g1;
        CfmType _cfmType;

        public SignatureAnalysisController(Control parent)
            : base(parent)
        {
            SetNumbericUpDown(_numHeight, 1, 1, 95, 0);
            SetNumbericUpDown(_numSamples, 1, 1, 20, 0);
            SetNumbericUpDown(_numTRecalc, 1, 2, 64, 0);
            SetNumbericUpDown(_numHCutoff1, 1, 0, 98, 0);
            SetNumbericUpDown(_numHCutoff2, 1, 1, 99, 0);
            SetNumbericUpDown(_numVCutoff1, 1, 0, 98, 0);
            SetNumbericUpDown(_numVCutoff2, 1, 1, 99, 0);

            _cbSlope.Items.Add(AlignmentSlope.RisingEdge);
            _cbSlope.Items.Add(AlignmentSlope.FallingEdge);
            // The list items are AlignmentSlope values themselves, so SelectedItem can be compared
            // with and cast back to AlignmentSlope in LoadValues and UpdateValues.
            EnumKeyReader.ModifyStringDisplay(_cbSlope);
            // The height does not apply to the peak slope.
            _cbSlope.SelectedIndexChanged += delegate { _numHeight.Enabled = !AlignmentSlope.SlopePeak.Equals(_cbSlope.SelectedItem); };

            // Binding Enabled to Checked keeps each pair of limit boxes enabled only while its
            // region's check box is ticked, and follows later ticks without extra handlers.
            _numHCutoff1.DataBindings.Add("Enabled", _chkHRegion, "Checked");
            _numHCutoff2.DataBindings.Add("Enabled", _chkHRegion, "Checked");
            _numVCutoff1.DataBindings.Add("Enabled", _chkVRegion, "Checked");
            _numVCutoff2.DataBindings.Add("Enabled", _chkVRegion, "Checked");
        }

        public override string ToString()
        {
            return CfmOps.RM.GetString("set_SignatureAnalysis");
        }

        public override void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // Each check box shows one flag of the GrossAnaEnabled set, the reverse of the
                // OR-ing in UpdateValues.
                _chkPeak.Checked = CfmOps.Contains(GrossAnalysis.Peak, cs.GrossAnaEnabled);
                _chkHRegion.Checked = CfmOps.Contains(GrossAnalysis.Area, cs.GrossAnaEnabled);
                _chkVRegion.Checked = CfmOps.Contains(GrossAnalysis.AreaFactor, cs.GrossAnaEnabled);
                SetValue(_numHCutoff1, cs.AreaLimitLower);
                SetValue(_numHCutoff2, cs.AreaLimitUpper);
                SetValue(_numVCutoff1, cs.AFactLimit1);
                SetValue(_numVCutoff2, cs.AFactLimit2);
                SetValue(_numHeight, cs.AlignmentHeight);
                SetValue(_numSamples, cs.PeakSampsToAvg);
                _cbSlope.SelectedItem = cs.AlignmentSlope;
                // Only a Cfm2100 has the recalculation rate.
                if (_cfmType == CfmType.Cfm2100)
                    SetValue(_numTRecalc, cs.AtrCalcRate);
            }
            catch (Exception e)
            {
                // A failure here is passed to the base class's notifier instead of being thrown,
                // so values set before the failing step stay in the controls.
                TriggerExceptionThrownException(e);
            }
        }

        protected override void Setup(CfmType type)
        {
            _cfmType = type;
            // Exactly one of the two panels is visible: _pnl3g for other device types and _pnl3g1
            // for a Cfm2100.
            _pnl3g.Visible = type != CfmType.Cfm2100;
            _pnl3g1.Visible = type == CfmType.Cfm2100;
            // SlopePeak is offered only on Cfm2100.
            if (type == CfmType.Cfm2100 && !_cbSlope.Items.Contains(AlignmentSlope.SlopePeak))
                _cbSlope.Items.Add(AlignmentSlope.SlopePeak);
            else if (type != CfmType.Cfm2100)
                _cbSlope.Items.Remove(AlignmentSlope.SlopePeak);
        }

        protected override void SetLabelTags()
        {
            _chkPeak.Tag = "set_ATR_Enabled";
            _chkHRegion.Tag = "set_ATR_Enabled";
            _chkVRegion.Tag = "set_ATR_Enabled";
            _lblAlignment.Tag = "set_SA_Alignment";
            _lblHeight.Tag = "set_SA_Height";
            _lblSlope.Tag = "set_SA_Slope";
            _lblPeak.Tag = "set_GT_Peak";
            _lblSamples.Tag = "set_SA_SamplesToAvg";
            _lblHRegion.Tag = "set_SA_HR";
            _lblVRegion.Tag = "set_SA_VR";
            _lblHCutoff.Tag = "set_SA_Cutoff";
            _lblVCutoff.Tag = "set_SA_Cutoff";
            _lblHLimit1.Tag = "set_SA_Limit1";
            _lblVLimit1.Tag = "set_SA_Limit1";
            _lblHLimit2.Tag = "set_SA_Limit2";
            _lblVLimit2.Tag = "set_SA_Limit2";
            _lblTargRecalc.Tag = "set_ATR_CalculationRate";
        }

        public override void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // The set starts from None and gets one flag per ticked box, replacing the stored
                // set whole, so unticking a box clears its flag. For example, ticking only Peak
                // and the vertical region gives Peak | AreaFactor.
                GrossAnalysis ga = GrossAnalysis.None;
                if (_chkPeak.Checked)
                    ga |= GrossAnalysis.Peak;
                if (_chkHRegion.Checked)
                    ga |= GrossAnalysis.Area;
                if (_chkVRegion.Checked)
                    ga |= GrossAnalysis.AreaFactor;
                cs.GrossAnaEnabled = ga;

                // Converting a decimal to ushort or byte drops any fraction and throws
                // OverflowException when the value is out of range; the catch below reports that.
                cs.AreaLimitLower = (ushort)_numHCutoff1.Value;
                cs.AreaLimitUpper = (ushort)_numHCutoff2.Value;
                cs.AFactLimit1 = (ushort)_numVCutoff1.Value;
                cs.AFactLimit2 = (ushort)_numVCutoff2.Value;
                cs.AlignmentHeight = (ushort)_numHeight.Value;
                cs.PeakSampsToAvg = (ushort)_numSamples.Value;
                // With nothing selected, the stored slope is left as it was.
                if (_cbSlope.SelectedItem != null)
                    cs.AlignmentSlope = (AlignmentSlope)_cbSlope.SelectedItem;
                // Other device types keep their stored rate, matching LoadValues, which leaves the
                // box untouched for them.
                if (_cfmType == CfmType.Cfm2100)
                    cs.AtrCalcRate = (byte)_numTRecalc.Value;
            }
            catch (Exception e)
            {
                TriggerExceptionThrownException(e);
            }
        }

        public override string[,] Export()
        {
            // Each row joins the region or alignment label with the limit label, so labels that
            // share text still give distinct names. The recalculation rate is exported on any
            // device type, with whatever the box holds.
            string[,] str =
            {
                { _lblAlignment.Text + " " + _lblHeight.Text, _numHeight.Value.ToString() },
                { _lblAlignment.Text + " " + _lblSlope.Text, _cbSlope.SelectedItem == null ? "" : _cbSlope.SelectedItem.ToString() },
                { _lblPeak.Text, _chkPeak.Checked.ToString() },
                { _lblSamples.Text, _numSamples.Value.ToString() },
                { _lblHRegion.Text, _chkHRegion.Checked.ToString() },
                { _lblHRegion.Text + " " + _lblHLimit1.Text, _numHCutoff1.Value.ToString() },
                { _lblHRegion.Text + " " + _lblHLimit2.Text, _numHCutoff2.Value.ToString() },
                { _lblVRegion.Text, _chkVRegion.Checked.ToString() },
                { _lblVRegion.Text + " " + _lblVLimit1.Text, _numVCutoff1.Value.ToString() },
                { _lblVRegion.Text + " " + _lblVLimit2.Text, _numVCutoff2.Value.ToString() },
                { _lblTargRecalc.Text, _numTRecalc.Value.ToString() }
            };
            return str;
        }
    }
}
