/*
 * Edits learn settings and the maximum process deviation, moving them between the page's controls
 * and the channel and device settings. When IsBoardID_CFM1000 is true, LoadValues first adjusts
 * the tolerance scaling and spinner limits. It then fills the controls from cs when it is a
 * ChannelSettingsNT and from ds when it is a DeviceSettings. UpdateValues writes the same controls
 * back to whichever of those types are present, multiplying the tolerance by the _factor that
 * LoadValues divided by. Setup(CfmType) chooses which controls show, and Translate fills the gain
 * list's eight entries.
 */
using System;
using System.Windows.Forms;
using System.Text;
using Talrenix.Cfm;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Controller
{
    public class LearnParametersController : ControllerBase
    {
        private NumericUpDown _numTolerance;
        private NumericUpDown _numMinCycles;
        private NumericUpDown _numMaxCycles;
        private NumericUpDown _numMaxDev;
        private Label _lblMaxDevUnits;
        private Label _lblMaxDev;
        private Label _lblGain;
        private Label _lblMaxCycles;
        private Label _lblMinCycles;
        private Label _lblTolerance;
        private CheckBox _chkKey;
        private CheckBox _chkStop;
        private ComboBox _cbGain;
        private Panel _pnl3g;
        private bool _isCfm4000;

        private String _rangeUnits = "LB";
        /// <summary>
        /// Updates the max-deviation units label only when IsBoardID_CFM1000 is false, so on that
        /// board the label keeps the '%' LoadValues gives it; the stored units change either way.
        /// </summary>
        public String RangeUnits
        {
            get { return _rangeUnits; }
            set
            {
                if (!IsBoardID_CFM1000)
                {
                    _lblMaxDevUnits.Text = value;
                }
                _rangeUnits = value;
            }
        }

        //used for factoring tolerances
        public decimal _factor = 10;

        /// <summary>
        /// With _factor at 10 the tolerance spinner spans 0.5 to 20, showing stored values 5 to 200
        /// in tenths; LoadValues changes this on a CFM1000 board.
        /// </summary>
        public LearnParametersController(Control parent)
            : base(parent)
        {
            _numMaxCycles.Minimum = 4;
            _numMaxCycles.Maximum = 16;

            _numMinCycles.Minimum = 2;
            _numMinCycles.Maximum = 10;

            _numTolerance.Minimum = 5 / _factor;
            _numTolerance.Maximum = 200 / _factor;

            _numMaxDev.Minimum = 10;
            _numMaxDev.Maximum = 200;

            // Eight blank gain entries give the list indexes 0 to 7 for SelectedIndex before
            // Translate replaces them with localized text.
            for (int i = 1; i <= 8; ++i)
            {
                _cbGain.Items.Add("");
            }
        }

        #region ControllerBase

        public override string ToString()
        {
            return CfmOps.RM.GetString("set_LearnParameters");
        }

        public override void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // On a CFM1000 board the tolerance is shown unscaled: _factor becomes 1, so a
                // stored 25 shows as 25 rather than 2.5, the limits become 5 to 200, and max
                // deviation is limited to 1 to 20 with a '%' unit.
                if (IsBoardID_CFM1000)
                {
                    _factor = 1;
                    _numTolerance.DecimalPlaces = 0;
                    _numTolerance.Minimum = 5 / _factor;
                    _numTolerance.Maximum = 200 / _factor;
                    _numMaxDev.Minimum = 1;
                    _numMaxDev.Maximum = 20;

                    _lblMaxDevUnits.Text = "%"; 
                }                
                // MaxProcDev is also edited by MachineControlController, which writes the same
                // property in its UpdateValues.
                SetValue(_numMaxDev, cs.MaxProcDev, decimal.Zero, 1);

                // The stored gain is used directly as the combo box index, so a value outside 0 to
                // 7 makes SelectedIndex throw, and the catch below hands that to
                // TriggerExceptionThrownException.
                if (cs is ChannelSettingsNT)
                {   
                    SetValue(_numMaxCycles, cs.LearnCyclesMax, decimal.Zero, 1);
                    SetValue(_numMinCycles, cs.LearnCyclesMin, decimal.Zero, 1);
                    SetValue(_numTolerance, cs.LearnTolerance / _factor, decimal.Zero, 1);
                    _cbGain.SelectedIndex = cs.LearnGain;
                }

                // When ds is a DeviceSettings its learn values overwrite those just loaded from
                // cs, so with both present the page shows the device-level values.
                if (ds is DeviceSettings)
                {
                    _chkKey.Checked = ds.KeyToLearn;
                    _chkStop.Checked = ds.StopAfterLearn;
                    SetValue(_numMaxCycles, ds.LearnCyclesMax, decimal.Zero, 1);
                    SetValue(_numMinCycles, ds.LearnCyclesMin, decimal.Zero, 1);
                    SetValue(_numTolerance, ds.LearnTolerance / _factor, decimal.Zero, 1);
                    _cbGain.SelectedIndex = ds.LearnGain;
                }
            }
            catch (Exception ex)
            {
                TriggerExceptionThrownException(ex);
            }
        }

        protected override void Setup(CfmType type)
        {
            // Export checks _isCfm4000 to choose its row layout; the key and stop checkboxes are
            // shown only on a Cfm4000, and _pnl3g only on a Cfm2100.
            _isCfm4000 = type == CfmType.Cfm4000;
            _chkStop.Visible = type == CfmType.Cfm4000;
            _chkKey.Visible = type == CfmType.Cfm4000;
            _pnl3g.Visible = type == CfmType.Cfm2100;                

        }

        protected override void SetLabelTags()
        {
            _chkKey.Tag = "IO_KeyToLearn";
            _chkStop.Tag = "set_LP_StopToLearn";
            _lblGain.Tag = "set_LP_LearnGain";
            _lblMaxCycles.Tag = "set_LP_MaxCycles";
            _lblMinCycles.Tag = "set_LP_MinCycles";
            _lblTolerance.Tag = "set_LP_LearnTolerance";
            _lblMaxDev.Tag = "set_MC_MaxDev";
        }

        public override void Translate(Talrenix.Utilities.ResourceManager resources, System.Globalization.CultureInfo culture)
        {
            for (int i = 1; i <= 8; i++)
            {
                // Each entry becomes the localized level text, a space and its number, 1 to 8.
                _cbGain.Items[i - 1] = CfmOps.RM.GetString("set_LP_Level") + " " + i;
            }
            base.Translate(resources, culture);
        }

        public override void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // MaxProcDev is written for every channel settings type, unlike the learn values
                // below.
                cs.MaxProcDev = (uint)Math.Round(_numMaxDev.Value);

                if (cs is ChannelSettingsNT)
                {
                    cs.LearnGain = (ushort)_cbGain.SelectedIndex;
                    cs.LearnCyclesMax = (ushort)Math.Round(_numMaxCycles.Value);
                    cs.LearnCyclesMin = (ushort)Math.Round(_numMinCycles.Value);
                    // Multiplying by the same _factor LoadValues divided by gives a consistent
                    // round trip: 2.5 times 10 stores 25, and on a CFM1000 25 stays 25.
                    cs.LearnTolerance = (ushort)Math.Round(_numTolerance.Value * _factor);
                }

                // With both types present, cs and ds receive identical learn values from the
                // shared controls.
                if (ds is DeviceSettings)
                {
                    ds.StopAfterLearn = _chkStop.Checked;
                    ds.KeyToLearn = _chkKey.Checked;
                    ds.LearnGain = (ushort)_cbGain.SelectedIndex;
                    ds.LearnCyclesMax = (ushort)Math.Round(_numMaxCycles.Value);
                    ds.LearnCyclesMin = (ushort)Math.Round(_numMinCycles.Value);
                    ds.LearnTolerance = (ushort)Math.Round(_numTolerance.Value * _factor);
                }
            }
            catch (Exception ex)
            {
                TriggerExceptionThrownException(ex);
            }
        }

        /// <summary>
        /// Returns five rows. On a Cfm4000, where the key checkbox is shown, it
        /// returns six rows instead: the first four plus the key and stop flags, and the max
        /// deviation row is left out.
        /// </summary>
        public override string[,] Export()
        {
            string[,] values = new string[5, 2];

            values[0, 0] = _lblTolerance.Text;
            values[0, 1] = _numTolerance.Value.ToString();
            values[1, 0] = _lblMinCycles.Text;
            values[1, 1] = _numMinCycles.Value.ToString();
            values[2, 0] = _lblMaxCycles.Text;
            values[2, 1] = _numMaxCycles.Value.ToString();
            values[3, 0] = _lblGain.Text;
            // The gain row shows the selected entry's translated text rather than its index, and
            // the max-deviation row appends the units label.
            values[3, 1] = _cbGain.SelectedItem.ToString();
            values[4, 0] = _lblMaxDev.Text;
            values[4, 1] = _numMaxDev.Value.ToString() + " " + _lblMaxDevUnits.Text;

            if (_isCfm4000)
            {
                string[,] stepVals = new string[6, 2];

                for (int i = 0; i < 4; i++)
                {
                    stepVals[i, 0] = values[i, 0];
                    stepVals[i, 1] = values[i, 1];
                }

                stepVals[4, 0] = _chkKey.Text;
                stepVals[4, 1] = _chkKey.Checked.ToString();
                stepVals[5, 0] = _chkStop.Text;
                stepVals[5, 1] = _chkStop.Checked.ToString();

                return stepVals;
            }

            return values;
        }

        #endregion
    }
}
