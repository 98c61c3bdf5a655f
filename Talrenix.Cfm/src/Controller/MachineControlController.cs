/*
 * Edits a channel's consecutive-failure limits, labeled gross and sigma, and its maximum process
 * deviation. LoadValues copies them from IChannelSettings, UpdateValues writes them back rounded
 * and narrowed, and Export lists them as three label/value rows.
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
    public class MachineControlController : ControllerBase
    {
        private NumericUpDown _numSigma;
        private NumericUpDown _numGross;
        private NumericUpDown _numMaxDev;
        private Label _lblSigma;
        private Label _lblSigmaUnits;
        private Label _lblGross;
        private Label _lblGrossUnits;
        private Label _lblConsecFails;
        private Label _lblMaxDev;

        /// <summary>
        /// The max-deviation range of 10 to 200 matches LearnParametersController's range unless
        /// that page applies its CFM1000 limits.
        /// </summary>
        public MachineControlController(Control parent)
            : base(parent)
        {
            _numGross.Minimum = 1;
            _numGross.Maximum = 5;

            _numSigma.Minimum = 1;
            _numSigma.Maximum = 10;

            _numMaxDev.Minimum = 10;
            _numMaxDev.Maximum = 200;
        }

        #region ControllerBase

        public override string ToString()
        {
            return CfmOps.RM.GetString("set_MachineControl");
        }

        public override void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                SetValue(_numGross, cs.ConsFailGross, decimal.Zero, 1);
                SetValue(_numSigma, cs.ConsFailSigma, decimal.Zero, 1);
                // cs.MaxProcDev is shared with LearnParametersController; when both pages call
                // UpdateValues on the same settings, the later call's value is the one kept.
                SetValue(_numMaxDev, cs.MaxProcDev, decimal.Zero, 1);
            }
            catch (Exception ex)
            {
                TriggerExceptionThrownException(ex);
            }
        }

        protected override void SetLabelTags()
        {
            _lblConsecFails.Tag = "set_MC_ConsecFails";
            _lblGross.Tag = "set_MC_Gross";
            _lblGrossUnits.Tag = "set_MC_Cycles";
            _lblMaxDev.Tag = "set_MC_MaxDev";
            _lblSigma.Tag = "set_MC_Sigma";
            _lblSigmaUnits.Tag = "set_MC_Cycles";
        }

        public override void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
        {
            try
            {
                // The counts are narrowed to byte, and the 1 to 5 and 1 to 10 spinner limits keep
                // them well within that range.
                cs.ConsFailGross = (byte)Math.Round(_numGross.Value);
                cs.ConsFailSigma = (byte)Math.Round(_numSigma.Value);
                cs.MaxProcDev = (uint)Math.Round(_numMaxDev.Value);
            }
            catch (Exception ex)
            {
                TriggerExceptionThrownException(ex);
            }
        }

        public override string[,] Export()
        {
            string[,] values = new string[3, 2];

            // Each count's row label joins the consecutive-fails label and its own label with a
            // space.
            values[0, 0] = _lblConsecFails.Text + " " + _lblGross.Text;
            values[0, 1] = _numGross.Value.ToString();
            values[1, 0] = _lblConsecFails.Text + " " + _lblSigma.Text;
            values[1, 1] = _numSigma.Value.ToString();
            values[2, 0] = _lblMaxDev.Text;
            values[2, 1] = _numMaxDev.Value.ToString();

            return values;
        }
        #endregion
    }
}
