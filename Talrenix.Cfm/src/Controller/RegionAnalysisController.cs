/*
 * Edits the signature-analysis settings of a channel: alignment slope and height, peak averaging,
 * target recalculation rate and two region checks with their limits. Through the base Setup, the
 * device type picks which panel is visible and whether the SlopePeak slope is offered. LoadValues
 * copies channel settings into the controls and UpdateValues writes them back, both sending errors
 * to ExceptionThrown. Value-changed handlers keep the region limits ordered, and Export lists the
 * values under their translated labels.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Talrenix.Cfm.Protocol;
using Talrenix.Cfm.Library;
using Talrenix.Utilities;
using Talrenix.Communications;
using Talrenix.Cfm.Imaging;

using ResourceManager = Talrenix.Utilities.ResourceManager;

namespace Talrenix.Cfm.Controller
{
    public class RegionAnalysisController : ControllerBase
    {

        #region fields

        ComboBox _cbSlope;
        NumericUpDown _numHeight, _numSamples, _numHCutoff1, _numHCutoff2, _numVCutoff1, _numVCutoff2, _numTRecalc;
        Label _lblSamples, _lblSlope, _lblHeight, _lblPeak, _lblAlignment, _lblHRegion, _lblHLimit1, _lblHLimit2, _lblVLimit1, _lblVLimit2, _lblVCutoff, _lblVRegion, _lblTargRecalc;
        CheckBox _chkPeak, _chkHRegion, _chkVRegion;
        Panel _pnl3g, _pnl3g1, _pnlAdv;
        /// <summary>
        /// Set by Setup(CfmType) and read by LoadValues and UpdateValues to decide whether the
        /// recalculation rate is used.
        /// </summary>
        CfmType _cfmType;
        /// <summary>
        /// Bounds applied to the target recalculation rate control in Setup(CfmType).
        /// </summary>
        const int ARTMAX = 64, ARTMIN = 2;

        #endregion

        public RegionAnalysisController(Control parent)
            : base(parent)
        {
            // Each lower limit is capped one below the top of its upper limit's range (98 against
            // 99), and each upper limit starts at 1.
            _numVCutoff1.Minimum = 0M; _numVCutoff1.Maximum = 98M;
            _numVCutoff2.Minimum = 1M; _numVCutoff2.Maximum = 99M;
            _numHeight.Minimum = 1M; _numHeight.Maximum = 95M;
            _numHCutoff1.Minimum = 0M; _numHCutoff1.Maximum = 98M;
            _numHCutoff2.Minimum = 1M; _numHCutoff2.Maximum = 99M;
            _numSamples.Minimum = 1M; _numSamples.Maximum = 20M;

            // Only two slopes are added here; SlopePeak is added or removed per device type in
            // Setup(CfmType).
            _cbSlope.Items.Add(AlignmentSlope.RisingEdge);
            _cbSlope.Items.Add(AlignmentSlope.FallingEdge);

            _cbSlope.SelectedIndexChanged += new EventHandler(_cbSlope_SelectedIndexChanged);

            _chkHRegion.Click += new EventHandler(EnableV2Cutoff);
            _chkVRegion.Click += new EventHandler(EnableV2Cutoff);
            _numHCutoff1.ValueChanged += new EventHandler(_numHCutoff1_ValueChanged);
            _numVCutoff1.ValueChanged += new EventHandler(_numVCutoff1_ValueChanged);
            _numVCutoff2.ValueChanged += new EventHandler(_numVCutoff2_ValueChanged);

            EnumKeyReader.ModifyStringDisplay(_cbSlope);
        }

        /// <summary>
        /// Keeps the limits in the order VCutoff1 ≤ VCutoff2 ≤ HCutoff2. For example, with VCutoff1
        /// at 50 and HCutoff2 at 30, setting VCutoff2 to 40 pulls VCutoff1 down to 40 with maximum
        /// 40 and raises HCutoff2 to 40 with minimum 40.
        /// </summary>
        private void _numVCutoff2_ValueChanged(object sender,EventArgs e)
        {
            if (sender is NumericUpDown)
            {
                var s = sender as NumericUpDown;
                // Keeps the value within what _numHCutoff2 can take, since it becomes that
                // control's minimum below.
                if (s.Value > _numHCutoff2.Maximum)
                    s.Value = _numHCutoff2.Maximum;
                if (_numVCutoff1.Value > s.Value)
                    _numVCutoff1.Value = s.Value;
                // Values are moved into range before the bounds are narrowed.
                _numVCutoff1.Maximum = s.Value;
                if (_numHCutoff2.Value < s.Value)
                    _numHCutoff2.Value = s.Value;
                _numHCutoff2.Minimum = s.Value;
            }
        }

        private void _numVCutoff1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void _numHCutoff1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void EnableV2Cutoff(object sender, EventArgs e)
        {
            _numVCutoff1.Enabled = _chkVRegion.Checked;
            _numHCutoff1.Enabled = _chkHRegion.Checked;
            _numHCutoff2.Enabled = _chkHRegion.Checked;
            // The shared upper limit stays usable while either region check is on.
            _numVCutoff2.Enabled = _numVCutoff1.Enabled || _numHCutoff1.Enabled;
        }

        void _cbSlope_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cb = sender as ComboBox;
            // Index 2 is SlopePeak, the third item, which exists only on a Cfm2100 and has no
            // alignment height.
            _numHeight.Enabled = cb.SelectedIndex != 2;
        }

        public override string ToString()
        {
            return CfmOps.RM.GetString("set_SignatureAnalysis");
        }

        /// <summary>
        /// A value outside a control's current range is clamped by SetValue instead of rejected.
        /// </summary>
        public override void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // Gross Analysis
                _chkPeak.Checked = CfmOps.Contains(GrossAnalysis.Peak, cs.GrossAnaEnabled);
                // Each check box reflects one flag of the gross-analysis set: Peak, Area or
                // AreaFactor.
                _chkHRegion.Checked = CfmOps.Contains(GrossAnalysis.Area, cs.GrossAnaEnabled);
                _chkVRegion.Checked = CfmOps.Contains(GrossAnalysis.AreaFactor, cs.GrossAnaEnabled);
                _numHCutoff1.Enabled = _chkHRegion.Checked;
                _numHCutoff2.Enabled = _chkHRegion.Checked;
                _numVCutoff1.Enabled = _chkVRegion.Checked;
                _numVCutoff2.Enabled = _numVCutoff1.Enabled || _numHCutoff1.Enabled || _numHCutoff2.Enabled;
                // Set user changeable values
                // This restores the original maximum before loading, in case it was changed
                // earlier.
                _numVCutoff1.Maximum = 98M;
                SetValue(_numVCutoff1, cs.AFactLimit1);
                // Setting VCutoff2 fires its handler, which can lower VCutoff1 and raise the
                // minimum of HCutoff2, so the area limits loaded after it may be clamped upward.
                SetValue(_numVCutoff2, cs.AFactLimit2);
                // Caps VCutoff1 at the loaded upper limit, the same rule the VCutoff2 handler
                // enforces.
                _numVCutoff1.Maximum = _numVCutoff2.Value;
                SetValue(_numHCutoff1, cs.AreaLimitLower);
                SetValue(_numHCutoff2, cs.AreaLimitUpper);
                SetValue(_numHeight, cs.AlignmentHeight);   
                SetValue(_numSamples, cs.PeakSampsToAvg);
                // Only a Cfm2100 has the recalculation rate.
                if (_cfmType == CfmType.Cfm2100)
                    SetValue(_numTRecalc, cs.AtrCalcRate);
                // Select the alignment slope
                _cbSlope.SelectedItem = cs.AlignmentSlope;
                // Matches the SelectedIndexChanged rule: the height does not apply to SlopePeak.
                _numHeight.Enabled = cs.AlignmentSlope != AlignmentSlope.SlopePeak;
            }
            catch (Exception e)
            {
                // Errors go to ExceptionThrown subscribers; controls set before the failure keep
                // their new values.
                TriggerExceptionThrownException(e);
            }
        }

        /// <summary>
        /// Called by the base Setup only for non-Cfm2000 devices whose device settings are
        /// DeviceSettings or DeviceSettingsNT; it hides the advanced panel.
        /// </summary>
        protected override void Setup()
        {
            _pnlAdv.Visible = false;
        }

        protected override void Setup(CfmType type)
        {
            // Exactly one of the two panels is shown: _pnl3g1 for a Cfm2100 and _pnl3g for any
            // other type.
            _pnl3g.Visible = !(type == CfmType.Cfm2100);
            _pnl3g1.Visible = type == CfmType.Cfm2100;
            _pnlAdv.Visible = false;
            _cfmType = type;
            
            _numTRecalc.Minimum = ARTMIN;
            _numTRecalc.Maximum = ARTMAX;

            if (type == CfmType.Cfm2100)
            {
                // The Contains checks keep repeated Setup calls from adding SlopePeak twice or
                // removing it when absent.
                if (!_cbSlope.Items.Contains(AlignmentSlope.SlopePeak))
                    _cbSlope.Items.Add(AlignmentSlope.SlopePeak);
            }
            else
            {
                if (_cbSlope.Items.Contains(AlignmentSlope.SlopePeak))
                    _cbSlope.Items.Remove(AlignmentSlope.SlopePeak);
            }
        }

        /// <summary>
        /// Each tag is a resource key the base TranslateLabels turns into the control's text, so
        /// tags must be set before translation. The three region and peak check boxes share one
        /// key.
        /// </summary>
        protected override void SetLabelTags()
        {
            #region Gross Analysis

            _chkPeak.Tag = "set_ATR_Enabled";
            _chkVRegion.Tag = "set_ATR_Enabled";
            _chkHRegion.Tag = "set_ATR_Enabled";
            _lblVCutoff.Tag = "set_SA_Cutoff";
            _lblVLimit1.Tag = "set_RA_M1";
            _lblVLimit2.Tag = "set_RA_M2";
            _lblHLimit1.Tag = "set_RA_M3";
            _lblHRegion.Tag = "set_GT_Region2";
            _lblVRegion.Tag = "set_GT_Region1";

            #endregion

            _lblAlignment.Tag = "set_SA_Alignment";
            _lblHeight.Tag = "set_SA_Height";
            _lblHLimit2.Tag = "set_SA_Limit2";
            _lblPeak.Tag = "set_GT_Peak";
            _lblSamples.Tag = "set_SA_SamplesToAvg";
            _lblSlope.Tag = "set_SA_Slope";
            _lblTargRecalc.Tag = "set_ATR_CalculationRate";
        }

        public override void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // Starts empty so that clearing every check box stores None.
                GrossAnalysis ga = GrossAnalysis.None;
                if (_chkHRegion.Checked)
                    ga |= GrossAnalysis.Area;
                if (_chkPeak.Checked)
                    ga |= GrossAnalysis.Peak;
                if (_chkVRegion.Checked)
                    ga |= GrossAnalysis.AreaFactor;
                cs.GrossAnaEnabled = ga;

                // Control values are rounded to whole numbers and cast to ushort; the ranges set
                // in the constructor keep them non-negative.
                cs.AFactLimit1 = (ushort)Math.Round(_numVCutoff1.Value);
                cs.AFactLimit2 = (ushort)Math.Round(_numVCutoff2.Value);
                cs.AreaLimitLower = (ushort)Math.Round(_numHCutoff1.Value);
                cs.AlignmentHeight = (ushort)Math.Round(_numHeight.Value);
                cs.AreaLimitUpper = (ushort)Math.Round(_numHCutoff2.Value);
                cs.PeakSampsToAvg = (ushort)Math.Round(_numSamples.Value);
                // With no selection the stored slope is left unchanged.
                if (_cbSlope.SelectedItem != null)
                {
                    cs.AlignmentSlope = (AlignmentSlope)_cbSlope.SelectedItem;
                    _numHeight.Enabled = cs.AlignmentSlope != AlignmentSlope.SlopePeak;
                }
                if (_cfmType == CfmType.Cfm2100)
                    cs.AtrCalcRate = (byte)Math.Round(_numTRecalc.Value);
            }
            catch (Exception e)
            {
                TriggerExceptionThrownException(e);
            }
        }

        /// <summary>
        /// Returns 11 rows of translated label and current value. Limit rows join the region label
        /// with the limit label, and the recalculation rate row is included for every device type.
        /// </summary>
        public override string[,] Export()
        {
            var str = new string[11, 2];
            str[0, 0] = _lblAlignment.Text;
            str[0, 1] = _numHeight.Value.ToString();
            str[1, 0] = _lblSlope.Text;
            str[1, 1] = _cbSlope.SelectedItem.ToString();
            str[2, 0] = _lblPeak.Text;
            str[2, 1] = _chkPeak.Checked.ToString();
            str[3, 0] = _lblSamples.Text;
            str[3, 1] = _numSamples.Value.ToString();
            str[4, 0] = _lblTargRecalc.Text;
            str[4, 1] = _numTRecalc.Value.ToString();
            str[5, 0] = _lblHRegion.Text;
            str[5, 1] = _chkHRegion.Checked.ToString();
            str[6, 0] = _lblHRegion.Text + " " + _lblHLimit1.Text;
            str[6, 1] = _numHCutoff1.Value.ToString();
            str[7, 0] = _lblHRegion.Text + " " + _lblHLimit2.Text;
            str[7, 1] = _numHCutoff2.Value.ToString();
            str[8, 0] = _lblVRegion.Text;
            str[8, 1] = _chkVRegion.Checked.ToString();
            str[9, 0] = _lblVRegion.Text + " " + _lblVCutoff.Text + " " + _lblVLimit1.Text;
            str[9, 1] = _numVCutoff1.Value.ToString();
            str[10, 0] = _lblVRegion.Text + " " + _lblVCutoff.Text + " " + _lblVLimit2.Text;
            str[10, 1] = _numVCutoff2.Value.ToString();
            return str;
        }
    }
}
