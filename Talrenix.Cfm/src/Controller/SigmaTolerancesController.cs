/*
 * Edits a channel's sigma tolerance settings: which sigma analyses are enabled, their minimum
 * tolerances, the sigma limit and an idle reset time. The tolerances are held on the channel as
 * integers in tenths, shown divided by Factor and multiplied back on save. LoadValues also
 * captures the channel's basic-mode flag, which both Setup overloads and SetLabelTags read, so it
 * has to run before them for the layout and captions to match the channel.
 */
using System.Windows.Forms;

namespace Talrenix.Cfm.Controller
{
    public class SigmaTolerancesController : ControllerBase
    {
        /// <summary>
        /// Scales between stored tenths and shown values: a stored TolSSigmaLimit of 35 shows as
        /// 3.5, and 3.5 saves back as 35.
        /// </summary>
        private static readonly decimal Factor = 10M;

        private Library.CfmType _cfmType;
        private Protocol.AnalysisStyle _analysisStyle;
        /// <summary>
        /// Starts false, so layout calls made before the first LoadValues use the advanced layout.
        /// </summary>
        private bool _basicMode = false;
        private CheckBox _chkVRegion, _chkHRegion, _chkPeak;
        private NumericUpDown _numIdleReset, _numSigmaLimit, _numVRegion, _numHRegion, _numPeak;
        private Label _lblIdleReset, _lblSigmaLimit, _lblEnabled, _lblVRegion, _lblHRegion, _lblPeak;
        private Label _lblMinSigTol;
        private Panel _pnl3g;

        public SigmaTolerancesController(Control parent)
            : base(parent)
        {
            _numIdleReset.Minimum = decimal.Zero;
            _numIdleReset.Maximum = new decimal(60);
            _numSigmaLimit.Minimum = new decimal(2);
            // A scale of 1 makes this 9.9, so the sigma limit runs from 2 to 9.9, stored as 20 to
            // 99.
            _numSigmaLimit.Maximum = new decimal(99, 0, 0, false, (byte)1);
            _numHRegion.Minimum = decimal.One;
            _numHRegion.Maximum = new decimal(20);
            _numVRegion.Minimum = decimal.One;
            _numVRegion.Maximum = new decimal(20);
            _numPeak.Minimum = decimal.One;
            _numPeak.Maximum = new decimal(20);
        }

        public override string ToString() { return Library.CfmOps.RM.GetString("set_SigmaTolerances"); }

        public override void LoadValues(Protocol.IChannelSettings cs, Protocol.HardwareSettings hs, Protocol.IDeviceSettings ds)
        {
            try
            {
                // A box is checked only when its whole flag is set in SigmaAnaEnabled, tested as
                // (flag & enabled) == flag.
                _chkHRegion.Checked = ((Protocol.SigmaAnalysis.Area == (Protocol.SigmaAnalysis.Area & cs.SigmaAnaEnabled)));
                _chkPeak.Checked = ((Protocol.SigmaAnalysis.Peak == (Protocol.SigmaAnalysis.Peak & cs.SigmaAnaEnabled)));
                _chkVRegion.Checked = ((Protocol.SigmaAnalysis.AreaFactor == (Protocol.SigmaAnalysis.AreaFactor & cs.SigmaAnaEnabled)));
                // Idle reset is shown as stored, without the Factor scaling the other values get.
                SetValue(_numIdleReset, cs.TolSIdleReset, decimal.Zero, decimal.One);
                SetValue(_numPeak, cs.TolSigMinPeak / Factor, decimal.Zero, decimal.One);
                SetValue(_numSigmaLimit, cs.TolSSigmaLimit / Factor, decimal.Zero, decimal.One);
                SetValue(_numHRegion, cs.TolSigMinArea / Factor, decimal.Zero, decimal.One);
                SetValue(_numVRegion, cs.TolSigMinAFact / Factor, decimal.Zero, decimal.One);
                _basicMode = cs.BasicModeEnabled;
            }
            catch (System.Exception ex) { TriggerExceptionThrownException(ex); }
        }

        /// <summary>
        /// Basic mode keeps only the HRegion check box, moves it to the Enabled label's position
        /// and hides that label; otherwise HRegion lines up with VRegion and the minimum-tolerance
        /// label is hidden.
        /// </summary>
        protected override void Setup(Protocol.AnalysisStyle analysis)
        {
            _analysisStyle = analysis;
            _chkPeak.Visible = !_basicMode;
            _chkVRegion.Visible = !_basicMode;
            _lblEnabled.Visible = !_basicMode;
            if (_basicMode)
            {
                _chkHRegion.Left = _lblEnabled.Left;
            }
            else
            {
                _chkHRegion.Left = _chkVRegion.Left;
                _lblMinSigTol.Visible = false;
            }
        }

        protected override void Setup(Library.CfmType type)
        {
            // On Cfm2100 the _pnl3g panel follows the basic-mode flag, and on every other type it
            // is always shown.
            if (type == Library.CfmType.Cfm2100)
            {
                _pnl3g.Visible = !_basicMode;
            }
            else
            {
                _pnl3g.Visible = true;
            }
            _cfmType = type;
        }

        protected override void SetLabelTags()
        {
            _chkPeak.Tag = "set_GT_Peak";
            _lblPeak.Tag = "set_ST_Peak_Adv";

            _lblEnabled.Tag = "set_ATR_Enabled";
            _lblIdleReset.Tag = "set_ST_IdleReset";
            _lblMinSigTol.Tag = "set_ST_MinSigTol";
            _lblSigmaLimit.Tag = "set_ST_SigmaLimit";
            // Caption keys depend on basic mode first and analysis style second: R1_R2_Peak names
            // the regions Region2 and Region1, and any other style uses set_SA_HR and set_SA_VR.
            if (_basicMode)
            {
                _chkHRegion.Tag = "set_ATR_Enabled";
                _lblHRegion.Tag = "set_ST_SigMin";
            }
            else
            {
                if (_analysisStyle == Talrenix.Cfm.Protocol.AnalysisStyle.R1_R2_Peak)
                {
                    _chkHRegion.Tag = "set_GT_Region2"; _chkVRegion.Tag = "set_GT_Region1";
                    _lblHRegion.Tag = "set_ST_R2_Adv"; _lblVRegion.Tag = "set_ST_R1_Adv";
                }
                else
                {
                    _chkHRegion.Tag = "set_SA_HR"; _chkVRegion.Tag = "set_SA_VR";
                    _lblHRegion.Tag = "set_ST_SigMin_Adv"; _lblVRegion.Tag = "set_ST_VR_Adv";
                }
            }
        }

        public override void UpdateValues(Protocol.IChannelSettings cs, Protocol.HardwareSettings hs, Protocol.IDeviceSettings ds)
        {
            // Flags are rebuilt from None, so an unchecked box clears its flag. Values go back as
            // tenths, 1.5 becoming 15, with halves rounded to even by decimal Math.Round. There is
            // no try block here, so exceptions reach the caller.
            Talrenix.Cfm.Protocol.SigmaAnalysis sa = Protocol.SigmaAnalysis.None;
            if (_chkHRegion.Checked) sa |= Protocol.SigmaAnalysis.Area;
            if (_chkPeak.Checked) sa |= Protocol.SigmaAnalysis.Peak;
            if (_chkVRegion.Checked) sa |= Protocol.SigmaAnalysis.AreaFactor;
            cs.SigmaAnaEnabled = sa;
            cs.TolSigMinPeak = (uint)System.Math.Round(_numPeak.Value * Factor);
            cs.TolSigMinArea = (uint)System.Math.Round(_numHRegion.Value * Factor);
            cs.TolSigMinAFact = (uint)System.Math.Round(_numVRegion.Value * Factor);
            cs.TolSSigmaLimit = (uint)System.Math.Round(_numSigmaLimit.Value * Factor);
        }

        public override string[,] Export()
        {
            // Eight caption/value rows carrying the displayed numbers in whole units rather than
            // stored tenths; hidden controls are exported too.
            string[,] csv = new string[8, 2];
            csv[0, 0] = _lblEnabled.Text + ' ' + _lblPeak.Text; csv[0, 1] = _chkPeak.Checked.ToString();
            csv[1, 0] = _lblEnabled.Text + ' ' + _lblHRegion.Text; csv[1, 1] = _chkHRegion.Checked.ToString();
            csv[2, 0] = _lblEnabled.Text + ' ' + _lblVRegion.Text; csv[2, 1] = _chkVRegion.Checked.ToString();
            csv[3, 0] = _lblSigmaLimit.Text; csv[3, 1] = _numSigmaLimit.Value.ToString();
            csv[4, 0] = _lblIdleReset.Text; csv[4, 1] = _numIdleReset.Value.ToString();
            csv[5, 0] = _lblMinSigTol.Text + ' ' + _lblPeak.Text; csv[5, 1] = _numPeak.Value.ToString();
            csv[6, 0] = _lblMinSigTol.Text + ' ' + _lblHRegion.Text; csv[6, 1] = _numHRegion.Value.ToString();
            csv[7, 0] = _lblMinSigTol.Text + ' ' + _lblVRegion.Text; csv[7, 1] = _numVRegion.Value.ToString();
            return csv;
        }
    }
}
