/*
 * Binds a hardware settings object to the machine-interface page of a settings editor, covering
 * relay assignment, relay state, delay and duration for the learn, OK, shutdown, auxiliary and
 * chopper outputs. The constructor fixes the numeric ranges and fills the enum-backed lists once.
 * Setup then picks which group boxes are attached to the page for a given CfmType and rebuilds the
 * relay and shutdown-reset lists. That attachment is the shared state: LoadValues and UpdateValues
 * test each group's Parent and Export tests the aux group's, so Setup has to run first for the
 * lists and groups to match the device.
 */
using System.Windows.Forms;

namespace Talrenix.Cfm.Controller
{
    public class MachineInterfaceController : ControllerBase
    {
        /// <summary>
        /// Both chopper check boxes map straight onto the ChopInRun and ChopInLearn booleans of
        /// HardwareSettings, with no conversion.
        /// </summary>
        private CheckBox _chkChopRun, _chkChopLearn;
        /// <summary>
        /// All of these start at zero, so the uint casts in UpdateValues never see a negative
        /// value; the upper limits are set in the constructor.
        /// </summary>
        private NumericUpDown _numOKDelay, _numSDTimer, _numChopperDuration, _numChopperDelay, _numOKDuration, _numAuxDuration, _numAuxDelay;
        /// <summary>
        /// State and mode lists hold boxed enum values, while relay lists hold display strings
        /// whose index is the relay number.
        /// </summary>
        private ComboBox _cbOKRelay, _cbOKState, _cbSDState, _cbSDRelay, _cbSDReset, _cbLearnState, _cbLearnRelay;
        private ComboBox _cbChopperRelay, _cbChopperStation, _cbAuxState, _cbAuxRelay, _cbAuxMode;
        private Label _lblOKRelay, _lblOKDelay, _lblOKState, _lblOKDuration, _lblSDState, _lblSDRelay, _lblSDReset, _lblLearnState, _lblLearnRelay, _lblSDTimer, _lblChopperDuration, _lblChopperRelay, _lblChopperDelay, _lblChopperStation, _lblAuxDuration, _lblAuxState, _lblAuxRelay, _lblAuxDelay, _lblAuxMode;
        /// <summary>
        /// A group counts as active only while its Parent is the page control; Setup sets Parent to
        /// null to take a group off the page.
        /// </summary>
        private GroupBox _grpOKRelay, _grpSDRelay, _grpChopper, _grpAux, _grpLearnRelay;

        public MachineInterfaceController(Control parent) : base(parent)
        {
            // The hex limits are 0x3e8 = 1000 for the delays, 0x4e20 = 20000 for the OK and aux
            // durations and the shutdown timer, and 0x7d0 = 2000 for the chopper duration.
            _numAuxDelay.Minimum = decimal.Zero; _numAuxDelay.Maximum = new decimal(0x3e8);
            _numAuxDuration.Minimum = decimal.Zero; _numAuxDuration.Maximum = new decimal(0x4e20);
            _numChopperDelay.Minimum = decimal.Zero; _numChopperDelay.Maximum = new decimal(0x3e8);
            _numChopperDuration.Minimum = decimal.Zero; _numChopperDuration.Maximum = new decimal(0x7d0);
            _numOKDelay.Minimum = decimal.Zero; _numOKDelay.Maximum = new decimal(0x3e8);
            _numOKDuration.Minimum = decimal.Zero; _numOKDuration.Maximum = new decimal(0x4e20);
            _numSDTimer.Minimum = decimal.Zero; _numSDTimer.Maximum = new decimal(0x4e20);
            Talrenix.Cfm.Protocol.EnumKeyReader.ModifyStringDisplay(_cbLearnState);
            Talrenix.Cfm.Protocol.EnumKeyReader.ModifyStringDisplay(_cbOKState);
            Talrenix.Cfm.Protocol.EnumKeyReader.ModifyStringDisplay(_cbSDState);
            Talrenix.Cfm.Protocol.EnumKeyReader.ModifyStringDisplay(_cbAuxState);
            Talrenix.Cfm.Protocol.EnumKeyReader.ModifyStringDisplay(_cbAuxMode);
            Talrenix.Cfm.Protocol.EnumKeyReader.ModifyStringDisplay(_cbSDReset);
            // Enum members are static fields, so GetValue(null) yields the value; adding the boxed
            // enum lets LoadValues select an item by assigning the matching enum to SelectedItem
            // and lets UpdateValues cast the selection straight back.
            foreach (System.Reflection.FieldInfo fi in Utilities.ReflectionCache.GetEnumFields(typeof(Talrenix.Cfm.Protocol.RelayState)))
            {
                _cbLearnState.Items.Add(fi.GetValue(null));
                _cbOKState.Items.Add(fi.GetValue(null));
                _cbSDState.Items.Add(fi.GetValue(null));
                _cbAuxState.Items.Add(fi.GetValue(null));
            }
            foreach (System.Reflection.FieldInfo fi in Utilities.ReflectionCache.GetEnumFields(typeof(Talrenix.Cfm.Protocol.RelayFunction)))
            {
                _cbAuxMode.Items.Add(fi.GetValue(null));
            }
            // Station items are the integers 1 to 6, so the item at index i is station i + 1;
            // LoadValues subtracts one and UpdateValues adds one.
            _cbChopperStation.Items.Clear();
            for (int i = 1; i <= 6; i++)
            {
                _cbChopperStation.Items.Add(i);
            }
        }

        public override string ToString() { return Library.CfmOps.RM.GetString("set_MachineInterface"); }

        /// <summary>
        /// Cfm2000 keeps the learn, OK and shutdown groups and drops aux and chopper, Cfm2100 drops
        /// all five, and Cfm4000 keeps all five; any other type leaves every group's Parent as it
        /// was.
        /// </summary>
        protected override void Setup(Library.CfmType type)
        {
            switch (type)
            {
                case Library.CfmType.Cfm2000:
                    _grpAux.Parent = null;
                    _grpChopper.Parent = null;
                    _grpLearnRelay.Parent = parent;
                    _grpOKRelay.Parent = parent;
                    _grpSDRelay.Parent = parent;
                    break;
                case Library.CfmType.Cfm2100:
                    _grpAux.Parent = null;
                    _grpChopper.Parent = null;
                    _grpLearnRelay.Parent = null;
                    _grpOKRelay.Parent = null;
                    _grpSDRelay.Parent = null;
                    break;
                case Library.CfmType.Cfm4000:
                    _grpAux.Parent = parent;
                    _grpChopper.Parent = parent;
                    _grpLearnRelay.Parent = parent;
                    _grpOKRelay.Parent = parent;
                    _grpSDRelay.Parent = parent;
                    break;
            }
            // Cfm4000 offers six reset methods and Cfm2000 four, without Key or Keypad; for any
            // other type, Cfm2100 included, the list stays empty after Clear.
            _cbSDReset.Items.Clear();
            switch (type)
            {
                case Library.CfmType.Cfm4000:
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.None);
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.Key);
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.Keypad);
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.Timer);
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.Input1);
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.Input2);
                    break;
                case Library.CfmType.Cfm2000:
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.None);
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.Timer);
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.Input1);
                    _cbSDReset.Items.Add(Talrenix.Cfm.Protocol.ShutdownResetMethod.Input2);
                    break;
            }
            // Cfm2100 gets 3 relays, Cfm2000 gets 2 and every other type 6; for Cfm2000 each relay
            // list becomes the none text, Relay 1, Relay 2.
            int relayCount = type == Library.CfmType.Cfm2100 ? 3 : (type == Library.CfmType.Cfm2000 ? 2 : 6);
            string none = Library.CfmOps.RM.GetString("set_MI_None");
            string relay = Library.CfmOps.RM.GetString("set_MI_Relay");
            SetupRelay(_cbAuxRelay, relayCount, none, relay);
            SetupRelay(_cbChopperRelay, relayCount, none, relay);
            SetupRelay(_cbLearnRelay, relayCount, none, relay);
            SetupRelay(_cbOKRelay, relayCount, none, relay);
            SetupRelay(_cbSDRelay, relayCount, none, relay);
        }

        /// <summary>
        /// Fills a relay list so that an item's index equals the relay number: index 0 is the none
        /// text and index i is the relay text, a space and i. That identity is what lets LoadValues
        /// and UpdateValues copy SelectedIndex directly to and from the byte assignment fields.
        /// </summary>
        private void SetupRelay(ComboBox cbox, int relaycount, string none, string relay)
        {
            cbox.Items.Clear();
            cbox.Items.Add(none);
            for (int i = 1; i <= relaycount; i++)
            {
                cbox.Items.Add(relay + ' ' + i);
            }
        }

        /// <summary>
        /// Copies hardware settings into the controls of the groups currently on the page; a null
        /// hs leaves every control untouched. An exception, such as ArgumentOutOfRangeException
        /// when a stored relay number exceeds the list Setup built, goes to
        /// TriggerExceptionThrownException, and the groups after it are not loaded.
        /// </summary>
        public override void LoadValues(Talrenix.Cfm.Protocol.IChannelSettings cs, Talrenix.Cfm.Protocol.HardwareSettings hs, Talrenix.Cfm.Protocol.IDeviceSettings ds)
        {
            try
            {
                if (hs == null) return;
                if (_grpLearnRelay.Parent == parent)
                {
                    // A stored assignment of 2 selects Relay 2, and 0 selects the none entry.
                    _cbLearnRelay.SelectedIndex = hs.LRNRelayAssignment;
                    _cbLearnState.SelectedItem = hs.LRNRelayState;
                }
                if (_grpOKRelay.Parent == parent)
                {
                    _cbOKRelay.SelectedIndex = hs.OKRelayAssignment;
                    _cbOKState.SelectedItem = hs.OKRelayState;
                    SetValue(_numOKDelay, hs.OKDelay, decimal.Zero, decimal.One);
                    SetValue(_numOKDuration, hs.OKDuration, decimal.Zero, decimal.One);
                }
                if (_grpSDRelay.Parent == parent)
                {
                    _cbSDReset.SelectedItem = hs.ShutdownResetMethod;
                    _cbSDRelay.SelectedIndex = hs.SDRelayAssignment;
                    _cbSDState.SelectedItem = hs.SDRelayState;
                    SetValue(_numSDTimer, hs.ShutdownTimerDuration, decimal.Zero, decimal.One);
                }
                if (_grpAux.Parent == parent)
                {
                    SetValue(_numAuxDelay, hs.AuxRelayDelay, decimal.Zero, decimal.One);
                    SetValue(_numAuxDuration, hs.AuxRelayDuration, decimal.Zero, decimal.One);
                    _cbAuxMode.SelectedItem = hs.AuxRelayFunction;
                    _cbAuxRelay.SelectedIndex = hs.AuxRelayNum;
                    _cbAuxState.SelectedItem = hs.AuxRelayState;
                }
                if (_grpChopper.Parent == parent)
                {
                    SetValue(_numChopperDuration, hs.ChopRelayDuration, decimal.Zero, decimal.One);
                    SetValue(_numChopperDelay, hs.ChopRelayDelay, decimal.Zero, decimal.One);
                    _cbChopperRelay.SelectedIndex = hs.ChopRelayNum;
                    // ChopStation is 1-based and the list 0-based, so station 3 selects index 2; a
                    // stored 0 gives index -1, which clears the selection.
                    _cbChopperStation.SelectedIndex = hs.ChopStation - 1;
                    _chkChopLearn.Checked = hs.ChopInLearn;
                    _chkChopRun.Checked = hs.ChopInRun;
                }
            }
            catch (System.Exception ex) { TriggerExceptionThrownException(ex); }
        }

        /// <summary>
        /// Stores a resource key in each caption control's Tag; several keys are shared, e.g. every
        /// Relay label gets set_MI_Relay, the same key Setup fetches for the relay item text.
        /// </summary>
        protected override void SetLabelTags()
        {
            _chkChopLearn.Tag = "set_MI_ChopLearn";
            _chkChopRun.Tag = "set_MI_ChopRun";
            _lblAuxDelay.Tag = "set_MI_Delay";
            _lblAuxDuration.Tag = "set_MI_Duration";
            _lblAuxMode.Tag = "set_MI_Mode";
            _lblAuxRelay.Tag = "set_MI_Relay";
            _lblAuxState.Tag = "set_MI_State";
            _lblChopperDelay.Tag = "set_MI_Delay";
            _lblChopperDuration.Tag = "set_MI_Duration";
            _lblChopperRelay.Tag = "set_MI_Relay";
            _lblChopperStation.Tag = "set_MI_ChopStation";
            _lblLearnRelay.Tag = "set_MI_Relay";
            _lblLearnState.Tag = "set_MI_State";
            _lblOKDelay.Tag = "set_MI_Delay";
            _lblOKDuration.Tag = "set_MI_Duration";
            _lblOKRelay.Tag = "set_MI_Relay";
            _lblOKState.Tag = "set_MI_State";
            _lblSDRelay.Tag = "set_MI_Relay";
            _lblSDReset.Tag = "set_MI_ResetMethod";
            _lblSDState.Tag = "set_MI_State";
            _lblSDTimer.Tag = "set_MI_TimerDuration";
            _grpSDRelay.Tag = "set_MI_SDOutput";
            _grpOKRelay.Tag = "set_MI_OKRelay";
            _grpLearnRelay.Tag = "set_MI_LearnRelay";
            _grpChopper.Tag = "set_MI_ChopperOutput";
            _grpAux.Tag = "set_MI_AuxOutput";
        }

        public override void Translate(Utilities.ResourceManager resources, System.Globalization.CultureInfo culture)
        {
            // The override adds nothing of its own and only defers to the base implementation.
            base.Translate(resources, culture);
        }

        /// <summary>
        /// Writes control values back into hs for attached groups only, so fields of groups off the
        /// page keep what hs already held. A combo box with no selection leaves its field unchanged
        /// rather than writing -1 or null. Numbers are rounded with decimal Math.Round, which
        /// rounds halves to even. On an exception, fields already written stay written and the
        /// error goes to TriggerExceptionThrownException.
        /// </summary>
        public override void UpdateValues(Talrenix.Cfm.Protocol.IChannelSettings cs, Talrenix.Cfm.Protocol.HardwareSettings hs, Talrenix.Cfm.Protocol.IDeviceSettings ds)
        {
            try
            {
                if (_grpLearnRelay.Parent == parent)
                {
                    if (_cbLearnRelay.SelectedIndex != -1) hs.LRNRelayAssignment = (byte)_cbLearnRelay.SelectedIndex;
                    if (_cbLearnState.SelectedItem != null) hs.LRNRelayState = (Talrenix.Cfm.Protocol.RelayState)_cbLearnState.SelectedItem;
                }
                if (_grpOKRelay.Parent == parent)
                {
                    if (_cbOKRelay.SelectedIndex != -1) hs.OKRelayAssignment = (byte)_cbOKRelay.SelectedIndex;
                    if (_cbOKState.SelectedItem != null) hs.OKRelayState = (Talrenix.Cfm.Protocol.RelayState)_cbOKState.SelectedItem;
                    hs.OKDelay = (uint)System.Math.Round(_numOKDelay.Value);
                    hs.OKDuration = (uint)System.Math.Round(_numOKDuration.Value);
                }
                if (_grpSDRelay.Parent == parent)
                {
                    if (_cbSDReset.SelectedItem != null) hs.ShutdownResetMethod = (Talrenix.Cfm.Protocol.ShutdownResetMethod)_cbSDReset.SelectedItem;
                    if (_cbSDRelay.SelectedIndex != -1) hs.SDRelayAssignment = (byte)_cbSDRelay.SelectedIndex;
                    if (_cbSDState.SelectedItem != null) hs.SDRelayState = (Talrenix.Cfm.Protocol.RelayState)_cbSDState.SelectedItem;
                    hs.ShutdownTimerDuration = (uint)System.Math.Round(_numSDTimer.Value);
                }
                if (_grpAux.Parent == parent)
                {
                    if (_cbAuxMode.SelectedItem != null) hs.AuxRelayFunction = (Talrenix.Cfm.Protocol.RelayFunction)_cbAuxMode.SelectedItem;
                    if (_cbAuxRelay.SelectedIndex != -1) hs.AuxRelayNum = (byte)_cbAuxRelay.SelectedIndex;
                    if (_cbAuxState.SelectedItem != null) hs.AuxRelayState = (Talrenix.Cfm.Protocol.RelayState)_cbAuxState.SelectedItem;
                    hs.AuxRelayDelay = (uint)System.Math.Round(_numAuxDelay.Value);
                    hs.AuxRelayDuration = (uint)System.Math.Round(_numAuxDuration.Value);
                }
                if (_grpChopper.Parent == parent)
                {
                    // This list is written without a selection check: no selection gives -1 + 1,
                    // so station 0 is stored.
                    hs.ChopStation = (byte)(_cbChopperStation.SelectedIndex + 1);
                    hs.ChopRelayDelay = (uint)System.Math.Round(_numChopperDelay.Value);
                    hs.ChopRelayDuration = (uint)System.Math.Round(_numChopperDuration.Value);
                    if (_cbChopperRelay.SelectedIndex != -1) hs.ChopRelayNum = (byte)_cbChopperRelay.SelectedIndex;
                    hs.ChopInLearn = _chkChopLearn.Checked;
                    hs.ChopInRun = _chkChopRun.Checked;
                }
            }
            catch (System.Exception ex) { TriggerExceptionThrownException(ex); }
        }

        /// <summary>
        /// Builds two-column rows of caption and displayed value, where each caption is the group
        /// title, a space and the field label. The ten OK, shutdown and learn rows are always
        /// built, and when the aux group is off the page, as after Setup for Cfm2000 or Cfm2100,
        /// only they are returned.
        /// </summary>
        public override string[,] Export()
        {
            string[,] main = new string[10, 2];
            // Each row calls SelectedItem.ToString(), so a combo box with no selection throws
            // here; only the chopper station, which a stored station of 0 leaves empty, is
            // written as an empty value instead.
            main[0, 0] = _grpOKRelay.Text + ' ' + _lblOKRelay.Text; main[0, 1] = _cbOKRelay.SelectedItem.ToString();
            main[1, 0] = _grpOKRelay.Text + ' ' + _lblOKState.Text; main[1, 1] = _cbOKState.SelectedItem.ToString();
            main[2, 0] = _grpOKRelay.Text + ' ' + _lblOKDelay.Text; main[2, 1] = _numOKDelay.Value.ToString();
            main[3, 0] = _grpOKRelay.Text + ' ' + _lblOKDuration.Text; main[3, 1] = _numOKDuration.Value.ToString();
            main[4, 0] = _grpSDRelay.Text + ' ' + _lblSDRelay.Text; main[4, 1] = _cbSDRelay.SelectedItem.ToString();
            main[5, 0] = _grpSDRelay.Text + ' ' + _lblSDState.Text; main[5, 1] = _cbSDState.SelectedItem.ToString();
            main[6, 0] = _grpSDRelay.Text + ' ' + _lblSDReset.Text; main[6, 1] = _cbSDReset.SelectedItem.ToString();
            main[7, 0] = _grpSDRelay.Text + ' ' + _lblSDTimer.Text; main[7, 1] = _numSDTimer.Value.ToString();
            main[8, 0] = _grpLearnRelay.Text + ' ' + _lblLearnRelay.Text; main[8, 1] = _cbLearnRelay.SelectedItem.ToString();
            main[9, 0] = _grpLearnRelay.Text + ' ' + _lblLearnState.Text; main[9, 1] = _cbLearnState.SelectedItem.ToString();
            if (_grpAux.Parent == null) return main;
            // Chopper rows come first, then aux rows, giving 11 more rows.
            string[,] second = new string[11, 2];
            second[0, 0] = _grpChopper.Text + ' ' + _lblChopperRelay.Text; second[0, 1] = _cbChopperRelay.SelectedItem.ToString();
            second[1, 0] = _grpChopper.Text + ' ' + _lblChopperStation.Text; second[1, 1] = System.Convert.ToString(_cbChopperStation.SelectedItem);
            second[2, 0] = _grpChopper.Text + ' ' + _lblChopperDelay.Text; second[2, 1] = _numChopperDelay.Value.ToString();
            second[3, 0] = _grpChopper.Text + ' ' + _lblChopperDuration.Text; second[3, 1] = _numChopperDuration.Value.ToString();
            second[4, 0] = _grpChopper.Text + ' ' + _chkChopRun.Text; second[4, 1] = _chkChopRun.Checked.ToString();
            second[5, 0] = _grpChopper.Text + ' ' + _chkChopLearn.Text; second[5, 1] = _chkChopLearn.Checked.ToString();
            second[6, 0] = _grpAux.Text + ' ' + _lblAuxMode.Text; second[6, 1] = _cbAuxMode.SelectedItem.ToString();
            second[7, 0] = _grpAux.Text + ' ' + _lblAuxRelay.Text; second[7, 1] = _cbAuxRelay.SelectedItem.ToString();
            second[8, 0] = _grpAux.Text + ' ' + _lblAuxState.Text; second[8, 1] = _cbAuxState.SelectedItem.ToString();
            second[9, 0] = _grpAux.Text + ' ' + _lblAuxDelay.Text; second[9, 1] = _numAuxDelay.Value.ToString();
            second[10, 0] = _grpAux.Text + ' ' + _lblAuxDuration.Text; second[10, 1] = _numAuxDuration.Value.ToString();
            // Rows 0 to 9 take main and rows 10 to 20 take second, so second row 0, the chopper
            // relay, lands at row 10.
            string[,] final = new string[21, 2];
            for (int i = 0; i < 10; i++)
            {
                final[i, 0] = main[i, 0]; final[i, 1] = main[i, 1];
            }
            for (int i = 0; i < 11; i++)
            {
                final[i + 10, 0] = second[i, 0]; final[i + 10, 1] = second[i, 1];
            }
            return final;
        }
    }
}
