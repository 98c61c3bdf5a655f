/*
 * Binds one channel's interface settings, an IChannelSettings object, to a set of WinForms
 * controls found on a parent control. The constructor wires the fields to those controls, sets
 * numeric ranges, fills the two reset-method combo boxes according to the board, assigns
 * localization keys and hides some controls for firmware beginning with "1.5". LoadValues copies
 * settings into the controls and keeps that settings object. UpdateValues writes the controls back
 * into the same object, or into a new one if given. HasChanges and Export read that state
 * afterward.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace Talrenix.Cfm.Controller
{
    using Utilities;
    using Library;
    using Talrenix.Cfm.Protocol;

    /// <summary>
    /// Editor for one channel's interface options; Number identifies the channel and Control is the
    /// parent that holds the bound controls.
    /// </summary>
    public class ChannelInterfaceController : ITranslatable
    {
        #region individual items that can be translated and changed
        private Label _lblExternalTimeout2100;
        private Label _lblSDReset2100;
        private ComboBox _cbSDReset2100;
        private Label _lblSOReset4100;
        private ComboBox _cbSOReset4100;
        private Label _lblExtraFunction;
        private CheckBox _chkOverUnderOpt;
        private NumericUpDown _numExternalTimeout2100;
        private NumericUpDown _numSigmaPass;
        private NumericUpDown _numSigmaFail;
        private NumericUpDown _numGross;
        private Label _lblSigmaFail;
        private Label _lblSigmaPass;
        private Label _lblSigmaUnits;
        private Label _lblSigmaUnits2;
        private Label _lblGross;
        private Label _lblGrossUnits;
        private Label _lblConsecFails;
        private Panel _pnl3g;
        #endregion

        private ushort _number;
        private Control _parent;
        private CfmDeviceModel _model;
        /// <summary>
        /// Settings object set by LoadValues or UpdateValues; it stays null until one of them has
        /// been given a non-null argument.
        /// </summary>
        IChannelSettings _cs;

        public Control Control { get { return _parent; } }
        public ushort Number { get { return _number; } }

        public Talrenix.Cfm.Protocol.IChannelSettings Settings { get { return _cs; } }

        public override string ToString()
        {
            return CfmOps.RM.GetString("IO_CI_Title");
        }

        /// <summary>
        /// Every control field below must already be bound by the SetFields call, or the first
        /// range assignment fails with a null reference.
        /// </summary>
        public ChannelInterfaceController(Control parent, ushort number, CfmDeviceModel model)
        {
            // Bind all field values to the target parent control's corresponding form control
            ReflectionCache.SetFields(this, parent);

            _parent = parent;
            _number = number;
            _model = model;

            // Ranges are set before any values are loaded, so SetValue clamps against them; for
            // example, a timeout of 20 read from a device shows as 50.
            _numExternalTimeout2100.Minimum = 50;
            _numExternalTimeout2100.Maximum = 5000;

            _numGross.Minimum = 1;
            _numGross.Maximum = 5;

            _numSigmaFail.Minimum = 1;
            _numSigmaFail.Maximum = 10;

            _numSigmaPass.Minimum = 1;
            _numSigmaPass.Maximum = 10;

            EnumKeyReader.ModifyStringDisplay(_cbSDReset2100);

            // Each combo box holds only the methods listed for its board; an unlisted BoardId
            // leaves it empty, so LoadValues selects nothing and UpdateValues leaves that setting
            // unchanged.
            switch (model.BoardId)
            {
                case BoardId.NT_35089_01:
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.None);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Keypad);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Password);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input1);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input2);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input3);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input4);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input5);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input6);
                    break;
                case BoardId.NT_35089_02:
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.None);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input1);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input2);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input3);
                    break;
                case BoardId.NT_35089_04:
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.None);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Key);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Keypad);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Password);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input1);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input2);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input3);
                    _cbSDReset2100.Items.Add(ShutdownResetMethod_G3.Input4);
                    break;
            }

            EnumKeyReader.ModifyStringDisplay(_cbSOReset4100);

            // The sigma reset list follows the same board split and order as the shutdown reset
            // list above.
            switch (model.BoardId)
            {
                case BoardId.NT_35089_01:
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.None);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Keypad);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Password);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input1);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input2);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input3);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input4);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input5);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input6);
                    break;
                case BoardId.NT_35089_02:
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.None);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input1);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input2);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input3);
                    break;
                case BoardId.NT_35089_04:
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.None);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Key);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Keypad);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Password);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input1);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input2);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input3);
                    _cbSOReset4100.Items.Add(SigmaOPResetMethod_G3.Input4);
                    break;
            }

            // Assign localization tags to controls

            _lblExternalTimeout2100.Tag = "IO_CI_ExternalTimer";
            _lblSDReset2100.Tag = "IO_CI_GOResetMethod";
            _lblSOReset4100.Tag = "IO_CI_SOResetMethod";
            _chkOverUnderOpt.Tag = "IO_OS_ExtraFunction";

            // The panel is shown only when the model type is Cfm2100 and is hidden for every other
            // type.
            _pnl3g.Visible = (model.CfmType == CfmType.Cfm2100);
            _lblConsecFails.Tag = "set_IC_Consecutive";
            _lblGross.Tag = "set_IC_GrossFail";
            _lblGrossUnits.Tag = "set_MC_Cycles";
            _lblSigmaFail.Tag = "set_IC_SigmaFail";
            _lblSigmaPass.Tag = "CC_SigmaPass";
            _lblSigmaUnits.Tag = "set_MC_Cycles";
            _lblSigmaUnits2.Tag = "set_MC_Cycles";

            // Assign appropriate localized strings and tooltips
            Translate(CfmOps.RM, ResourceManager.CultureInfo);

            // Any firmware version string that starts with "1.5" hides the extra-function
            // checkbox, the sigma reset selector and the sigma-pass row; LoadValues and
            // UpdateValues skip the matching settings for the same prefix.
            if (_model.FirmwareVersion.StartsWith("1.5"))
            {
                _chkOverUnderOpt.Visible = false;
                _lblSOReset4100.Visible = false;
                _cbSOReset4100.Visible = false;

                _lblSigmaPass.Visible = false;
                _numSigmaPass.Visible = false;
                _lblSigmaUnits.Visible = false;
            }
        }

        /// <summary>
        /// Clamps before assigning because NumericUpDown.Value throws when given a value outside
        /// Minimum..Maximum; with gross limited to 1..5, a stored 0 shows as 1 and a stored 9 shows
        /// as 5.
        /// </summary>
        public static void SetValue(NumericUpDown numericCtrl, decimal value)
        {
            if (value > numericCtrl.Maximum)
                numericCtrl.Value = numericCtrl.Maximum;
            else if (value < numericCtrl.Minimum)
                numericCtrl.Value = numericCtrl.Minimum;
            else
                numericCtrl.Value = value;
        }

        /// <summary>
        /// Stores cs as the object that UpdateValues and HasChanges use later, then fills every
        /// bound control from it.
        /// </summary>
        public void LoadValues(IChannelSettings cs)
        {
            // Calls from a worker thread are passed to the UI thread through a blocking Invoke,
            // which reruns this method with the same argument.
            if (_parent.InvokeRequired)
                _parent.Invoke(new Action<IChannelSettings>(LoadValues), cs);
            else
            {
                try
                {
                    _cs = cs;

                    // If the stored value is not among the items added for this board,
                    // SelectedItem stays null and the check below selects the first item.
                    _cbSDReset2100.SelectedItem = (ShutdownResetMethod_G3)cs.ShutdownResetMethod;
                    _cbSOReset4100.SelectedItem = cs.SigmaOPResetMethod_G3;

                    // normalize comboboxes to something displayable
                    if (_cbSDReset2100.SelectedItem == null && _cbSDReset2100.Items.Count > 0)
                        _cbSDReset2100.SelectedIndex = 0;

                    // The first item is None on every listed board, so an unknown value shows as
                    // None; an empty list leaves no selection.
                    if (_cbSOReset4100.SelectedItem == null && _cbSOReset4100.Items.Count > 0)
                        _cbSOReset4100.SelectedIndex = 0;


                    // Device values go through SetValue so that out-of-range values are clamped
                    // rather than rejected.
                    SetValue(_numExternalTimeout2100, cs.TrigExtTimeout);
                    SetValue(_numGross, cs.ConsFailGross);
                    SetValue(_numSigmaFail, cs.ConsFailSigma);

                    // Same firmware prefix test as in the constructor; the hidden controls keep
                    // their defaults and the settings are left unread.
                    if (!_model.FirmwareVersion.StartsWith("1.5"))
                    {
                        _chkOverUnderOpt.Checked = cs.GrossOutputExtFunc;
                        SetValue(_numSigmaPass, cs.ConsPassSigma);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// With no argument, this writes into the object kept by the last LoadValues call; passing
        /// cs replaces that object first.
        /// </summary>
        public void UpdateValues(IChannelSettings cs = null)
        {
            try
            {
                if (cs != null)
                    _cs = cs;

                // A combo box with no selection, such as an empty list for an unlisted board,
                // leaves the stored method untouched.
                if (_cbSDReset2100.SelectedItem != null)
                    _cs.ShutdownResetMethod_G3 = (ShutdownResetMethod_G3)_cbSDReset2100.SelectedItem;

                if (_cbSOReset4100.SelectedItem != null)
                    _cs.SigmaOPResetMethod_G3 = (SigmaOPResetMethod_G3)_cbSOReset4100.SelectedItem;

                // The decimal value is truncated to a uint; its range of 50..5000 fits.
                _cs.TrigExtTimeout = (uint)_numExternalTimeout2100.Value;
                // Math.Round on a decimal rounds halves to the even neighbour, so 2.5 becomes 2
                // and 3.5 becomes 4; the 1..10 ranges always fit in a byte.
                _cs.ConsFailGross = (byte)Math.Round(_numGross.Value);
                _cs.ConsFailSigma = (byte)Math.Round(_numSigmaFail.Value);

                // On "1.5" firmware the extra function and sigma-pass count are not written, so
                // the settings object keeps its earlier values.
                if (!_model.FirmwareVersion.StartsWith("1.5"))
                {
                    _cs.GrossOutputExtFunc = _chkOverUnderOpt.Checked;
                    _cs.ConsPassSigma = (byte)Math.Round(_numSigmaPass.Value);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the Modified flag of the kept settings object, so LoadValues or UpdateValues must
        /// have been given a non-null object first.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return _cs.Modified;
            }
        }

        /// <summary>
        /// Builds seven rows with the label text in column 0 and the current control value in
        /// column 1; rows for hidden controls are still included with whatever those controls hold.
        /// </summary>
        public string[,] Export()
        {
            string[,] ret = new string[7, 2];

            ret[0, 0] = _chkOverUnderOpt.Text;
            ret[0, 1] = _chkOverUnderOpt.Checked.ToString();
            ret[1, 0] = _lblSDReset2100.Text;
            ret[1, 1] = Convert.ToString(_cbSDReset2100.SelectedItem);
            ret[2, 0] = _lblSOReset4100.Text;
            ret[2, 1] = Convert.ToString(_cbSOReset4100.SelectedItem);
            ret[3, 0] = _lblExternalTimeout2100.Text;
            ret[3, 1] = _numExternalTimeout2100.Value.ToString();
            // The last three rows join the shared consecutive-count label with the specific label,
            // with one space between them, so each row names its own count.
            ret[4, 0] = _lblConsecFails.Text + " " + _lblGross.Text;
            ret[4, 1] = _numGross.Value.ToString();
            ret[5, 0] = _lblConsecFails.Text + " " + _lblSigmaPass.Text;
            ret[5, 1] = _numSigmaPass.Value.ToString();
            ret[6, 0] = _lblConsecFails.Text + " " + _lblSigmaFail.Text;
            ret[6, 1] = _numSigmaFail.Value.ToString();

            return ret;
        }

        /// <summary>
        /// Passes this controller to the shared label translator; resources and culture are not
        /// passed on.
        /// </summary>
        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            ControllerBase.TranslateLabels(resources, this);
        }
    }
}
