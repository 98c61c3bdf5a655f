/*
 * Binds a page of gross-tolerance spinners and a high-insulation checkbox to a channel's settings,
 * converting between stored integers and on-screen values. LoadValues copies IChannelSettings
 * values into the controls and divides the six area, peak and factor tolerances by Factor so they
 * show in tenths; UpdateValues multiplies them back and rounds before writing. The two Setup
 * overloads record the device type and analysis style. Those two values and the basic-mode flag
 * from LoadValues decide which panels are visible. SetLabelTags picks the region label keys from
 * the stored analysis style, and Export returns the on-screen values as label/value rows.
 */
using System;
using System.Windows.Forms;
using System.Text;
using Talrenix.Cfm;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Controller
{
    public class GrossTolerancesController : ControllerBase
    {
        #region private fields

        private CfmType _cfmType;
        private AnalysisStyle _analysisStyle;
        private Panel _pnl3g;
        private Panel _pnlAdv;
        private Panel _pnlBasic;
        private Label _lblPeak;
        private Label _lblLower;
        private Label _lblUpper;
        private Label _lblPeakMin;
        private Label _lblPeakMax;
        private NumericUpDown _numVLow;
        private NumericUpDown _numVHigh;
        private NumericUpDown _numPeakLow;
        private NumericUpDown _numPeakHigh;
        private NumericUpDown _numPeakMin;
        private NumericUpDown _numPeakMax;
        private NumericUpDown _numHLow;
        private NumericUpDown _numHHigh;
        private NumericUpDown _numBasicSensitivity;
        private NumericUpDown _numHISensitivity;
        private Label _lblHRegion;
        private Label _lblVRegion;
        private Label _lblBasicSensitivity;
        private Label _lblHighSensitivity;
        private CheckBox _chkHighInsulation;
        /// <summary>
        /// Copied from cs.BasicModeEnabled in LoadValues and read only by Setup(AnalysisStyle);
        /// UpdateValues never writes it back, so this page does not change basic mode.
        /// </summary>
        private bool _basicMode;

        //note that the digit portion of the gross parameters is represented in tenths
        private const decimal Factor = 10m;

        #endregion

        /// <summary>
        /// The data bindings make the high-insulation sensitivity spinner and its label follow the
        /// checkbox's Checked state, so ticking or clearing the box enables or disables them with
        /// no event handler.
        /// </summary>
        public GrossTolerancesController(Control parent)
            : base(parent)
        {
            _numHISensitivity.DataBindings.Add("Enabled", _chkHighInsulation, "Checked");
            _lblHighSensitivity.DataBindings.Add("Enabled", _chkHighInsulation, "Checked"); 
            
            // The six tolerance spinners share one configuration because each shows a stored
            // integer divided by Factor, so a stored 25 appears as 2.5.
            SetNumbericUpDown(_numHHigh, 1, 1, 99, 1); //tenths
            SetNumbericUpDown(_numHLow, 1, 1, 99, 1);
            SetNumbericUpDown(_numPeakHigh, 1, 1, 99, 1);
            SetNumbericUpDown(_numPeakLow, 1, 1, 99, 1);
            SetNumbericUpDown(_numVHigh, 1, 1, 99, 1);
            SetNumbericUpDown(_numVLow, 1, 1, 99, 1); // tenths
            // Peak max and min and both sensitivity spinners are not scaled by Factor, so they are
            // configured apart from the tenths group.
            SetNumbericUpDown(_numPeakMax, 1, 10, 1000, 0);
            SetNumbericUpDown(_numPeakMin, 1, 2, 100, 0);
            SetNumbericUpDown(_numBasicSensitivity, 1, 1, 19, 0);
            SetNumbericUpDown(_numHISensitivity, 1, 1, 19, 0);            
        }



        #region ControllerBase

        public override string ToString()
        {
            return CfmOps.RM.GetString("set_GrossTolerances");
        }

        public override void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // Dividing by Factor turns the stored integer into tenths for display: a
                // TolGAreaUpper of 25 shows as 2.5, and UpdateValues turns 2.5 back into 25.
                SetValue(_numHHigh, cs.TolGAreaUpper / Factor, decimal.Zero, 1);
                SetValue(_numHLow, cs.TolGAreaLower / Factor, decimal.Zero, 1);
                SetValue(_numPeakHigh, cs.TolGPeakUpper / Factor, decimal.Zero, 1);
                SetValue(_numPeakLow, cs.TolGPeakLower / Factor, decimal.Zero, 1);
                SetValue(_numVHigh, cs.TolGAFactUpper / Factor, decimal.Zero, 1);
                SetValue(_numVLow, cs.TolGAFactLower / Factor, decimal.Zero, 1); // tenths

                SetValue(_numPeakMax, cs.TolGPeakMax, decimal.Zero, 1);
                SetValue(_numPeakMin, cs.TolGPeakMin, decimal.Zero, 1);

                // A stored sensitivity below the basic spinner's minimum (1, set in the
                // constructor), such as 0, is not loaded, so the spinner keeps whatever it held
                // before.
                if (cs.HighInsulationSensitivity >= _numBasicSensitivity.Minimum)
                {
                    SetValue(_numHISensitivity, cs.HighInsulationSensitivity, decimal.Zero, 1);
                }

                // Because of the bindings set in the constructor, this also enables or disables
                // the sensitivity spinner and its label.
                _chkHighInsulation.Checked = cs.HighInsulationEnabled;

                // Basic-mode sensitivity is loaded only for the concrete ChannelSettings type; for
                // other IChannelSettings implementations the spinner keeps its previous value.
                if (cs is ChannelSettings)
                {
                    SetValue(_numBasicSensitivity, cs.BasicModeSensitivity, decimal.Zero, 1);
                }

                _basicMode = cs.BasicModeEnabled;
            }
            catch (Exception ex)
            {
                TriggerExceptionThrownException(ex);
            }
        }

        protected override void Setup(AnalysisStyle analysis)
        {
            // Stored so SetLabelTags can choose the region label keys; this must run before
            // SetLabelTags for the Region1/Region2 keys to be used.
            _analysisStyle = analysis;

            // The basic sensitivity label and spinner are hidden in every case, though Export
            // still reports their value.
            _lblBasicSensitivity.Visible = false;
            _numBasicSensitivity.Visible = false;
            _lblHighSensitivity.Enabled = true;
            _chkHighInsulation.Enabled = true;
            _numHISensitivity.Enabled = _chkHighInsulation.Enabled;

            // Uses _basicMode and _cfmType as last set by LoadValues and Setup(CfmType): the
            // advanced panel and the region label are hidden only in basic mode on a Cfm2100.
            _pnlAdv.Visible = !_basicMode || _cfmType != CfmType.Cfm2100;

            _lblHRegion.Visible = !_basicMode || _cfmType != CfmType.Cfm2100;

            // The basic panel is hidden only in basic mode on a device other than a Cfm2100;
            // outside basic mode both it and the region label are shown.
            if (_basicMode)
            {
                _pnlBasic.Visible = _cfmType == CfmType.Cfm2100;
            }
            else
            {
                _pnlBasic.Visible = true;
                _lblHRegion.Visible =true ;
            }
        }

        protected override void Setup(CfmType type)
        {
            _cfmType = type;
            // _pnl3g is shown for every device type except the Cfm2100.
            _pnl3g.Visible = type != CfmType.Cfm2100;
        }

        protected override void SetLabelTags()
        {
            _chkHighInsulation.Tag = "set_GT_HighInsulationEnabled";
            _lblBasicSensitivity.Tag = "set_GT_BasicSensitivity";
            _lblHighSensitivity.Tag = "set_GT_HighInsultionSensitivity";
            _lblLower.Tag = "set_GT_Lower";
            _lblPeak.Tag = "set_GT_Peak";
            _lblPeakMax.Tag = "set_GT_PeakMax";
            _lblPeakMin.Tag = "set_GT_PeakMin";
            _lblUpper.Tag = "set_GT_Upper";
            
            // The two region labels take Region1/Region2 keys for R1_R2_Peak analysis and the
            // set_GT_VR/set_GT_HR keys otherwise, using the style stored by Setup(AnalysisStyle).
            if (_analysisStyle == AnalysisStyle.R1_R2_Peak)
            {
                _lblVRegion.Tag = "set_GT_Region1";
                _lblHRegion.Tag = "set_GT_Region2";
            }
            else
            {
                _lblVRegion.Tag = "set_GT_VR";
                _lblHRegion.Tag = "set_GT_HR";
            }
        }
        
        public override void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // Math.Round on a decimal rounds a midpoint to the even integer (25.5 becomes 26,
                // 24.5 becomes 24) before the cast to uint.
                cs.TolGAreaUpper = (uint)Math.Round(_numHHigh.Value * Factor);
                cs.TolGAreaLower = (uint)Math.Round(_numHLow.Value * Factor);
                cs.TolGPeakUpper = (uint)Math.Round(_numPeakHigh.Value * Factor);
                cs.TolGPeakLower = (uint)Math.Round(_numPeakLow.Value * Factor);
                cs.TolGAFactUpper = (uint)Math.Round(_numVHigh.Value * Factor);
                cs.TolGAFactLower = (uint)Math.Round(_numVLow.Value * Factor); // tenths 

                cs.TolGPeakMax = (uint)Math.Round(_numPeakMax.Value);
                cs.TolGPeakMin = (uint)Math.Round(_numPeakMin.Value);

                // The sensitivity is written even when the checkbox is cleared, alongside the
                // enabled flag.
                cs.HighInsulationSensitivity = (ushort)Math.Round(_numHISensitivity.Value);
                cs.HighInsulationEnabled = _chkHighInsulation.Checked;

                if (cs is ChannelSettings)
                {
                    cs.BasicModeSensitivity = (ushort)Math.Round(_numBasicSensitivity.Value);
                }
            }
            catch (Exception ex)
            {
                TriggerExceptionThrownException(ex);
            }
        }

        public override string[,] Export()
        {
            // Eleven fixed rows of label text and value. Tolerances appear as displayed (2.5, not
            // 25), and the lower and upper rows are told apart by a '-' or '+' suffix on the
            // shared label.
            string[,] values = new string[11, 2];

            values[0, 0] = _lblBasicSensitivity.Text;
            values[0, 1] = _numBasicSensitivity.Value.ToString();

            values[1, 0] = _lblPeak.Text + "-";
            values[1, 1] = _numPeakLow.Value.ToString();
            values[2, 0] = _lblPeak.Text + "+";
            values[2, 1] = _numPeakHigh.Value.ToString();

            values[3, 0] = _lblHRegion.Text + "-";
            values[3, 1] = _numHLow.Value.ToString();
            values[4, 0] = _lblHRegion.Text + "+";
            values[4, 1] = _numHHigh.Value.ToString();

            values[5, 0] = _lblVRegion.Text + "-";
            values[5, 1] = _numVLow.Value.ToString();
            values[6, 0] = _lblVRegion.Text + "+";
            values[6, 1] = _numVHigh.Value.ToString();

            values[7, 0] = _lblPeakMin.Text;
            values[7, 1] = _numPeakMin.Value.ToString();
            values[8, 0] = _lblPeakMax.Text;
            values[8, 1] = _numPeakMax.Value.ToString();

            values[9, 0] = _chkHighInsulation.Text;
            values[9, 1] = _chkHighInsulation.Checked.ToString();
            values[10, 0] = _lblHighSensitivity.Text;
            values[10, 1] = _numHISensitivity.Value.ToString();

            return values;
        }
        #endregion
    }
}
