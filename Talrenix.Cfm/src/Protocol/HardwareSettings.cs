using System.Linq;
using Talrenix.Communications;

namespace Talrenix.Cfm.Protocol
{
    // corresponding firmware reference:
    // DC11.CPP Command_Read_Hardware_Settings
    // DC11.CPP Command_Write_Hardware_Settings
    // settingsdb.cpp HARDWARE_SETTINGS
    // hardware_settings_s in dc_defs.h
    public class HardwareSettings : Settings
    {
        /// <summary>
        /// Built lazily by Default and shared by all callers.
        /// </summary>
        static HardwareSettings _default;

        /// <summary>
        /// 0. * Channel Number
        /// </summary>
        public byte Channel
        {
            // One hex digit; SetDefault relies on 0 meaning a freshly created record.
            get { return byte.Parse(data.ToString(0, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 0, 1); }
        }
        /// <summary>
        /// 1. •OK Relay Assignment
        /// This parameter allows an alarm relay to be associated with the
        /// OK relay state. Any number of additional alarm relays can be
        /// also associated with the OK relay. If any of the selected
        /// alarm relays transition into the alarm state, the OK relay
        /// will transition into the OK state.
        /// </summary>
        public byte OKRelayAssignment
        {
            get { return byte.Parse(data.ToString(1, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 1, 1); }
        }

        /// <summary>
        /// 2. •OK Relay State
        /// This configures the OK relay to be normally in the de-energized
        /// state (NO mode) or normally in the energized state (NC mode).
        /// </summary>
        public RelayState OKRelayState
        {
            get { return (RelayState)byte.Parse(data.ToString(2, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 2, 1); }
        }

        /// <summary>
        /// 3. SD/RST Relay Assignment
        /// This parameter allows an alarm relay to be associated with either
        /// the SD/RST relay state. Any number of additional alarm relays
        /// can be associated with either the SD/RST relay state. If any of the
        /// selected alarm relays transition into the alarm state, the SD/RST
        /// relay will transition into the SD/RST state
        /// </summary>
        public byte SDRelayAssignment
        {
            get { return byte.Parse(data.ToString(3, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 3, 1); }
        }

        /// <summary>
        /// 4. SD/RST Relay State
        /// This configure the SD/RST relay to be normally in the de-energized
        /// state (NO mode) or normally in the energized state (NC mode).
        /// </summary>
        public RelayState SDRelayState
        {
            get { return (RelayState)byte.Parse(data.ToString(4, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 4, 1); }
        }
        /// <summary>
        /// 5. LRN Relay Assignment
        /// This parameter allows an alarm relay to be associated with either
        /// the LRN relay state. Any number of additional alarm relays
        /// can be associated with the LRN relay state. If any of the selected
        /// alarm relays transition into the alarm state, the LRN relay will
        /// transition into the LRN state
        /// </summary>
        public byte LRNRelayAssignment
        {
            get { return byte.Parse(data.ToString(5, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 5, 1); }
        }

        /// <summary>
        /// 6. LRN Relay State
        /// This configure the LRN relay to be normally in the de-energized
        /// state (NO mode) or normally in the energized state (NC mode).
        /// </summary>
        public RelayState LRNRelayState
        {
            get { return (RelayState)byte.Parse(data.ToString(6, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 6, 1); }
        }
        /// <summary>
        /// 7. OK Relay Delay
        /// OK Relay Conditions
        /// OK Relay turns on upon entering the Run mode and check for Idle state.
        /// If in Idle state, all enabled Relay Control state (Active for
        /// Mainboard, Alarm is enabled, Duration has expired) will be turned
        /// off immediately. Its output state (NO/NC) will depend on the
        /// programmed Control State
        /// If OK relay is “Burst” mode, it will turn on upon the measured data
        /// satisfies all the diagnostic pass requirement. The “Active”
        /// indication period should be defined by OK Relay Duration. The
        /// relay will actuate after the defined Ok Relay Delay.
        /// </summary>
        public uint OKDelay
        {
            // Four hex digits, so delays and durations are limited to 0 to 0xFFFF.
            get { return uint.Parse(data.ToString(7, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 7, 4); }
        }
        /// <summary>
        /// 11. OK Replay Duration
        /// If OK Relay Duration = 0, OK Relay will turn on until entering a state other
        /// than OK.
        /// If OK Relay Duration > 0, OK Relay will be turned on once entering OK
        /// state and after a delay if defined. It will automatically be turned off
        /// after OK Relay Duration if OK state occurs. Burst mode is an alternate
        /// meaning for the value > 0 to the Active state.
        /// </summary>
        public uint OKDuration
        {
            get { return uint.Parse(data.ToString(11, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 11, 4); }
        }
        /// <summary>
        /// 15. SD/Reset Method
        /// The Shutdown/Reset Method parameter determines the Shutdown/Reset.
        /// method to be used.
        /// Signal Level: When the input to the alignment signal is at the Low state
        /// (less than 1.8V), the CFM is shutdown. The CFM enters the
        /// Shutdown state and the CFM will display STANDBY.
        /// </summary>
        public ShutdownResetMethod ShutdownResetMethod
        {
            // Two hex digits covering offsets 15 and 16, so the next field starts at 17.
            get { return (ShutdownResetMethod)ushort.Parse(data.ToString(15, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 15, 2); }
        }
        /// <summary>
        /// 17. Chop Relay Normal State
        /// One of the alarm relays can be chosen to function as the Chop Control
        /// Relay. When “Chop” action is called for, either by firmware calculation
        /// or via optically isolated input, the relay will be turned to
        /// energized state for a certain time.
        /// When “Chopping” action is called, either by firmware calculation or
        /// via optically isolated input, the relay will be turned to energized state
        /// for a certain time (1.2 sec for example). In this case, the Chop state
        /// should not change Chop Detection contact signal.
        /// </summary>
        public byte ChopRelayNum
        {
            get { return byte.Parse(data.ToString(17, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 17, 1); }
        }
        /// <summary>
        /// 18. Chop Relay Delay
        /// Chop Relay Delay: After the Chop initiation signal is received, the
        /// CFM must delay for a certain time before activating the chopper. This
        /// parameter, Chop Relay Delay, configures the time delay required.
        /// Burst mode is an alternate meaning for the value > 0 to the Active
        /// state.
        /// </summary>
        public uint ChopRelayDelay
        {
            get { return uint.Parse(data.ToString(18, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 18, 4); }
        }
        /// <summary>
        /// 22. Chop Relay Duration
        /// Chop Relay Duration: After the Chop initiation signal is received, the
        /// CFM must delay for a certain time before activating the chopper. After
        /// the module activates the chopper, it will keep it on for a certain time
        /// then release it automatically. This parameter, Chop Duration, configures
        /// the time for which the chopper will be active
        /// </summary>
        public uint ChopRelayDuration
        {
            get { return uint.Parse(data.ToString(22, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 22, 4); }
        }
        /// <summary>
        /// 26. Chop Station
        /// Used for displaying the Station Address for Chopper Unit.
        /// </summary>
        public byte ChopStation
        {
            get { return byte.Parse(data.ToString(26, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 26, 1); }
        }
        /// <summary>
        /// 27. Enable Chop in Run
        /// Chop Detection is enabled when desired and a CFM000395T2 Chop
        /// Control board is installed and wired properly. If Chop In Run is enabled
        /// and the gross peak exceeds the enable threshold level, a Chop signal
        /// is output. After the chop signal is output, the chop signal has to go
        /// low before it can output another chop signal.
        /// </summary>
        public bool ChopInRun
        {
            get { return data[27] == '1'; }
            set { Set(value, 27); }
        }
        /// <summary>
        /// 28. Enable Chop in Learn
        /// Chop Detection is enabled when desired and a CFM000395T2 Chop
        /// Control board is installed and wired properly. If Chop In Learn is
        /// enabled and the gross peak exceeds the enable threshold level, a
        /// Chop signal is output. After the chop signal is output, the chop signal
        /// has to go low before it can output another chop signal. When Chop
        /// in Learn is enabled, only the gross peaks are monitored.
        /// </summary>
        public bool ChopInLearn
        {
            get { return data[28] == '1'; }
            set { Set(value, 28); }
        }
        /// <summary>
        /// Enable Chop at Start
        /// When Chop At Start is enabled, the chopper signal will output upon entering the CFM Run mode. 
        /// </summary>
        public bool ChopAtStart
        {
            // Offset 29 is also the first character of PeakOutputRelay, so setting one changes the
            // other.
            get { return data[29] == '1'; }
            set { Set(value, 29); }
        }
        /// <summary>
        /// 29. Peak Output Relay
        /// </summary>
        public byte PeakOutputRelay
        {
            // Overlaps ChopAtStart at offset 29; a relay number written here reads back as
            // ChopAtStart true only when it is 1.
            get { return byte.Parse(data.ToString(29, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 29, 1); }
        }
        /// <summary>
        /// 30. Peak Output Signal Delay
        /// After a signal was finished processing, the CFM waits for a certain
        /// time before sending the signal out. This is especially important if there
        /// is a mechanism trying to readout the peak voltage or presenting the
        /// faults in a time multiplexed mode. This time delay is used so that the
        /// peak voltage signal can settle and faults can be latched in so that the
        /// peak value circuitry or fault logic circuitry can properly read in the
        /// signals before the next mechanical trigger. Burst mode is an alternate
        /// meaning for the value > 1 to the Active state.
        /// </summary>
        public uint PeakOutputDelay
        {
            get { return uint.Parse(data.ToString(30, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 30, 4); }
        }
        /// <summary>
        /// 34. Peak Output Signal Duration
        /// Depending on the application, the signals may need to be asserted until
        /// the peak voltage have been read or the faults been cleared. So, after
        /// a signal was finished processing, the CFM can hold these signals for
        /// a certain time before the Peak Output Signal Duration has expired.
        /// After a certain time, the signals will be cleared to let other nodes of
        /// the system control the signals.
        /// </summary>
        public uint PeakOutputDuration
        {
            get { return uint.Parse(data.ToString(34, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 34, 4); }
        }
        /// <summary>
        /// • 38. Peak Output Signal Level
        /// This parameter sets the output signal level from the Peak Output Relay.
        /// This relay is configured as a Normally Open type relay. Therefore, this
        /// parameter represents the amount of time the relay is closed.
        /// A zero value will disable the Peak Output Relay.
        /// </summary>
        public uint PeakOutputLevel
        {
            get { return uint.Parse(data.ToString(38, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 38, 4); }
        }
        /// <summary>
        /// 42. Peak Output in Run
        /// Enables the functionality of the Peak Output pin when in Learn of Run mode.
        /// </summary>
        public byte PeakOutputinRun
        {
            get { return byte.Parse(data.ToString(42, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 42, 1); }
        }
        /// <summary>
        /// 43. Peak Output in Learn
        /// Enables the functionality of the Peak Output pin when in Learn of Run mode.
        /// </summary>
        public byte PeakOutputinLrn
        {
            get { return byte.Parse(data.ToString(43, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 43, 1); }
        }

        /// <summary>
        ///  44. Shutdown Timer Expire Reset
        /// </summary>
        public uint ShutdownTimerDuration
        {
            get { return uint.Parse(data.ToString(44, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 44, 4); }
        }

        /// <summary>
        /// 48. Aux Relay Function
        /// </summary>
        public RelayFunction AuxRelayFunction
        {
            get { return (RelayFunction)byte.Parse(data.ToString(48, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 48, 1); }
        }

        /// <summary>
        /// 49. Aux Relay Number
        /// </summary>
        public byte AuxRelayNum
        {
            get { return byte.Parse(data.ToString(49, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 49, 1); }
        }
        /// <summary>
        /// 50. Aux Relay State
        /// </summary>
        public RelayState AuxRelayState
        {
            get { return (RelayState)byte.Parse(data.ToString(50, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 50, 1); }
        }
        /// <summary>
        /// 51. Aux Relay Delay
        /// </summary>
        public uint AuxRelayDelay
        {
            get { return uint.Parse(data.ToString(51, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 51, 4); }
        }
        /// <summary>
        /// 55. Aux Relay Duration
        /// </summary>
        public uint AuxRelayDuration
        {
            get { return uint.Parse(data.ToString(55, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 55, 4); }
        }

        /// <summary>
        /// returns a deep copy of the HardwareSettings as a new HardwareSettings object
        /// </summary>
        /// <returns>HardwareSettings</returns>
        public HardwareSettings Clone()
        {
            // Copies the text into a new object, so the copy can be edited on its own; the
            // Response reference is not kept.
            return new HardwareSettings(data.ToString());
        }
        public override void SetDefault()
        {
            // NOTE: typical "factory" presets are used here instead of all zeros.
            if (Channel == 0)    // is this a new settings object
                Channel = 1;
            // Only channels 1 to 3 get relay assignments; any other channel keeps the values
            // already in the buffer.
            switch (Channel)
            {
                case 1:
                    OKRelayAssignment = 2;
                    SDRelayAssignment = 1;
                    break;
                case 2:
                    OKRelayAssignment = 4;
                    SDRelayAssignment = 3;
                    break;
                case 3:
                    OKRelayAssignment = 6;
                    SDRelayAssignment = 5;
                    break;
            }
            SDRelayState = RelayState.NC;
            OKDuration = 250;
            ShutdownResetMethod = ShutdownResetMethod.Timer;
            ShutdownTimerDuration = 250;
            // Runs after the switch, so SDRelayAssignment always ends up as 1, whatever the
            // channel.
            SDRelayAssignment = 1;
            ChopRelayDuration = 250;
            AuxRelayState=RelayState.NO;
            AuxRelayDuration=250;

            // Called last, so the preset values are not marked as modified.
            ResetModified();
        }

        public HardwareSettings(string data)
            : this(null, data)
        {
        }

        /// <summary>
        /// 60 characters; the highest field used ends at offset 58.
        /// </summary>
        internal HardwareSettings()
            : base(60, null, SettingsType.Hardware)
        {
        }

        internal HardwareSettings(IResponse response, string data)
            : base(data, response, SettingsType.Hardware)
        {
        }
        public static HardwareSettings Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new HardwareSettings();
                    _default.SetDefault();
                }
                return _default;
            }
        }

    }
}
