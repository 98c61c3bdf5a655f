/*
 * Maps one channel's settings onto a 170-character hex text held by the base Settings class. Each
 * property reads a fixed slice (offset, width) with HexNumber on get and writes
 * value.ToString("X") back through Set on set; each boolean takes a single character. Default
 * builds one shared instance, the first time it is read, from a blank record and SetDefault, while
 * Clone copies only the text. Seven properties at the end throw NotSupportedException because this
 * layout has no place for them.
 */
using System;
using System.IO;
using System.Xml;
using Talrenix.Communications;

namespace Talrenix.Cfm.Protocol
{
    // corresponding firmware reference: 
    // DC11.CPP Command_Read_Channel_Settings
    // DC11.CPP Command_Write_Channel_Settings
    // settingsdb.cpp CHANNEL_SETTINGS
    public class ChannelSettings : Settings, IChannelSettings
    {
        /// <summary>
        /// Cache behind Default; it is filled on the first read.
        /// </summary>
        static IChannelSettings _default;

        /// <summary>
        /// A single hex digit, so only channel numbers 0-15 can be stored.
        /// </summary>
        public ushort Channel
        {
            get { return ushort.Parse(data.ToString(0, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 0, 1); }
        }

        /// <summary>
        /// Enum fields are parsed as int and then cast, so a digit with no matching member still
        /// comes back as that number rather than failing.
        /// </summary>
        public Mode ChannelStatus
        {
            get { return (Mode)int.Parse(data.ToString(1, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 1, 1); }
        }

        public CommDevice CommDevice
        {
            get { return (CommDevice)int.Parse(data.ToString(2, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 2, 1); }
        }

        /// <summary>
        /// Any character other than '0' counts as true here. HighInsulationEnabled,
        /// GrossOutputExtFunc and BasicModeEnabled instead need exactly '1'.
        /// </summary>
        public bool Enabled
        {
            get { return data[3] != '0'; }
            set { Set(value, 3); }
        }

        public SensorUnits SensorUnits
        {
            get { return (SensorUnits)int.Parse(data.ToString(4, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 4, 1); }
        }

        /// <summary>
        /// Four hex digits hold 0-65535; the default of 50000 is C350, which just fits.
        /// </summary>
        public uint SensorRange
        {
            get { return uint.Parse(data.ToString(5, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 5, 4); }
        }

        /// <summary>
        /// Character 9 lies between SensorRange (5-8) and this field (10-13), and no property reads
        /// or writes it.
        /// </summary>
        public uint TrigPreTrigTime
        {
            get { return uint.Parse(data.ToString(10, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 10, 4); }
        }

        public uint TrigDurationTime
        {
            get { return uint.Parse(data.ToString(14, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 14, 4); }
        }

        public TriggerSource TrigSource
        {
            get { return (TriggerSource)int.Parse(data.ToString(18, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 18, 1); }
        }

        /// <summary>
        /// Two hex digits limit this to 0-255, even though the type is ushort; the default of 8 is
        /// written as "8".
        /// </summary>
        public ushort TrigIntStartLevel
        {
            get { return ushort.Parse(data.ToString(19, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 19, 2); }
        }

        public uint TrigIntFilter
        {
            get { return uint.Parse(data.ToString(21, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 21, 4); }
        }

        public TriggerEdge TrigExtEdge
        {
            get { return (TriggerEdge)int.Parse(data.ToString(25, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 25, 1); }
        }

        public GrossAnalysis GrossAnaEnabled
        {
            get { return (GrossAnalysis)int.Parse(data.ToString(26, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 26, 1); }
        }

        /// <summary>
        /// The default of 10 is written as the single hex digit "A" into a two-character field.
        /// </summary>
        public ushort PeakSampsToAvg
        {
            get { return ushort.Parse(data.ToString(27, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 27, 2); }
        }

        public ushort AreaLimitUpper
        {
            get { return ushort.Parse(data.ToString(29, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 29, 2); }
        }

        public ushort AreaLimitLower
        {
            get { return ushort.Parse(data.ToString(31, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 31, 2); }
        }

        public AnalysisMethod AreaAnalysisMeth
        {
            get { return (AnalysisMethod)int.Parse(data.ToString(33, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 33, 1); }
        }

        public ushort AFactLimit1
        {
            get { return ushort.Parse(data.ToString(34, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 34, 2); }
        }

        public ushort AFactLimit2
        {
            get { return ushort.Parse(data.ToString(36, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 36, 2); }
        }

        public AnalysisMethod AFactAnalysisMeth
        {
            get { return (AnalysisMethod)int.Parse(data.ToString(38, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 38, 1); }
        }

        public ushort AlignmentHeight
        {
            get { return ushort.Parse(data.ToString(39, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 39, 2); }
        }

        public AlignmentSlope AlignmentSlope
        {
            get { return (AlignmentSlope)int.Parse(data.ToString(41, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 41, 1); }
        }

        /// <summary>
        /// A uint kept in one hex digit, so only 0-15 can be stored; the default is 0.
        /// </summary>
        public uint Sensitivity
        {
            get { return uint.Parse(data.ToString(42, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 42, 1); }
        }

        public uint TolGPeakLower
        {
            get { return uint.Parse(data.ToString(43, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 43, 4); }
        }

        public uint TolGPeakUpper
        {
            get { return uint.Parse(data.ToString(47, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 47, 4); }
        }

        public uint TolGAreaLower
        {
            get { return uint.Parse(data.ToString(51, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 51, 4); }
        }

        public uint TolGAreaUpper
        {
            get { return uint.Parse(data.ToString(55, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 55, 4); }
        }

        public uint TolGAFactLower
        {
            get { return uint.Parse(data.ToString(59, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 59, 4); }
        }

        public uint TolGAFactUpper
        {
            get { return uint.Parse(data.ToString(63, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 63, 4); }
        }

        public uint TolGPeakMin
        {
            get { return uint.Parse(data.ToString(67, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 67, 4); }
        }

        /// <summary>
        /// The default of 1000 is 3E8 in hex, three digits in a four-digit field.
        /// </summary>
        public uint TolGPeakMax
        {
            get { return uint.Parse(data.ToString(71, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 71, 4); }
        }

        public uint TolSSigmaLimit
        {
            get { return uint.Parse(data.ToString(75, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 75, 4); }
        }

        public uint TolSIdleReset
        {
            get { return uint.Parse(data.ToString(79, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 79, 4); }
        }

        public SigmaAnalysis SigmaAnaEnabled
        {
            get { return (SigmaAnalysis)int.Parse(data.ToString(83, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 83, 1); }
        }

        public uint TolSigMinPeak
        {
            get { return uint.Parse(data.ToString(84, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 84, 4); }
        }

        public uint TolSigMinArea
        {
            get { return uint.Parse(data.ToString(88, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 88, 4); }
        }

        public uint TolSigMinAFact
        {
            get { return uint.Parse(data.ToString(92, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 92, 4); }
        }

        /// <summary>
        /// ConsFailGross and ConsFailSigma each take one hex digit, so consecutive counts above 15
        /// cannot be stored.
        /// </summary>
        public byte ConsFailGross
        {
            get { return byte.Parse(data.ToString(96, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 96, 1); }
        }

        public byte ConsFailSigma
        {
            get { return byte.Parse(data.ToString(97, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 97, 1); }
        }

        public uint MaxProcDev
        {
            get { return uint.Parse(data.ToString(98, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 98, 4); }
        }

        /// <summary>
        /// A four-digit field parsed as int before the cast to the enum.
        /// </summary>
        public CurveSendMax CurveSendMax
        {
            get { return (CurveSendMax)int.Parse(data.ToString(102, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 102, 4); }
        }

        public ushort CurveSendRes
        {
            get { return ushort.Parse(data.ToString(106, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 106, 2); }
        }

        /// <summary>
        /// The default of 3682 is E62 in hex.
        /// </summary>
        public uint AdcFullScaleValueRaw
        {
            get { return uint.Parse(data.ToString(108, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 108, 4); }
        }

        public uint TrigExtTimeout
        {
            get { return uint.Parse(data.ToString(112, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 112, 4); }
        }

        public uint TimePerSample
        {
            get { return uint.Parse(data.ToString(116, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 116, 4); }
        }

        public uint HrEnvBandUpper
        {
            get { return uint.Parse(data.ToString(120, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 120, 4); }
        }

        public uint HrEnvBandLower
        {
            get { return uint.Parse(data.ToString(124, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 124, 4); }
        }

        public uint VrEnvBandUpper
        {
            get { return uint.Parse(data.ToString(128, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 128, 4); }
        }

        public uint VrEnvBandLower
        {
            get { return uint.Parse(data.ToString(132, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 132, 4); }
        }

        /// <summary>
        /// The four encoder fields each default to 20000, which is 4E20 in hex.
        /// </summary>
        public uint EncStartPoint
        {
            get { return uint.Parse(data.ToString(136, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 136, 4); }
        }

        public uint EncEndPoint
        {
            get { return uint.Parse(data.ToString(140, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 140, 4); }
        }

        public uint EncStopPoint
        {
            get { return uint.Parse(data.ToString(144, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 144, 4); }
        }

        public uint EncTotalCycle
        {
            get { return uint.Parse(data.ToString(148, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 148, 4); }
        }

        /// <summary>
        /// Only '1' reads as true.
        /// </summary>
        public bool HighInsulationEnabled
        {
            get { return data[152] == '1'; }
            set { Set(value, 152); }
        }

        public ushort HighInsulationSensitivity
        {
            get { return ushort.Parse(data.ToString(153, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 153, 2); }
        }

        public ushort BasicModeSensitivity
        {
            get { return ushort.Parse(data.ToString(155, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 155, 2); }
        }

        /// <summary>
        /// A two-digit enum field, so values 0-255 can be read back.
        /// </summary>
        public SensorMode SensorMode
        {
            get { return (SensorMode)int.Parse(data.ToString(157, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 157, 2); }
        }

        public SensorType SensorType
        {
            get { return (SensorType)int.Parse(data.ToString(159, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 159, 1); }
        }

        public AvailableSensorModes AvailableSensorModes
        {
            get { return (AvailableSensorModes)int.Parse(data.ToString(160, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 160, 2); }
        }

        public AvailableSensorTypes AvailableSensorTypes
        {
            get { return (AvailableSensorTypes)int.Parse(data.ToString(162, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 162, 1); }
        }

        /// <summary>
        /// Shares characters 163-164 with ShutdownResetMethod_G3. Both are views of the same two
        /// digits, so setting either one changes what the other returns.
        /// </summary>
        public ShutdownResetMethod ShutdownResetMethod
        {
            get { return (ShutdownResetMethod)int.Parse(data.ToString(163, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 163, 2); }
        }

        /// <summary>
        /// The same slice as ShutdownResetMethod, parsed as ushort before the cast.
        /// </summary>
        public ShutdownResetMethod_G3 ShutdownResetMethod_G3
        {
            get { return (ShutdownResetMethod_G3)ushort.Parse(data.ToString(163, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 163, 2); }
        }

        public bool GrossOutputExtFunc
        {
            get { return data[165] == '1'; }
            set { Set(value, 165); }
        }

        public bool BasicModeEnabled
        {
            get { return data[166] == '1'; }
            set { Set(value, 166); }
        }

        public byte ConsPassSigma
        {
            get { return byte.Parse(data.ToString(167, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 167, 1); }
        }

        /// <summary>
        /// The last field covers characters 168-169 and ends exactly at the record length of 170
        /// that the parameterless constructor passes.
        /// </summary>
        public SigmaOPResetMethod_G3 SigmaOPResetMethod_G3
        {
            get { return (SigmaOPResetMethod_G3)ushort.Parse(data.ToString(168, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 168, 2); }
        }

        /// <summary>
        /// Not stored in the text, so it is not part of the record and Clone does not carry it; a
        /// clone starts with false.
        /// </summary>
        public bool BasicAdvModeChanged { get; set; }

        /// <summary>
        /// Goes through the data-only constructor, so the copy's Response is null whatever this
        /// object held.
        /// </summary>
        public IChannelSettings Clone()
        {
            return new ChannelSettings(data.ToString());
        }

        /// <summary>
        /// Fields not assigned here, such as Channel, ChannelStatus, GrossAnaEnabled,
        /// SigmaAnaEnabled, CurveSendMax, SensorMode, SensorType and SigmaOPResetMethod_G3, keep
        /// whatever the record already held.
        /// </summary>
        public override void SetDefault()
        {
            BasicModeSensitivity = 10;
            BasicModeEnabled = false;

            CommDevice = CommDevice.RS232;
            Enabled = true;
            SensorUnits = SensorUnits.LB;
            SensorRange = 50000;
            TrigPreTrigTime = 10;
            TrigDurationTime = 80;
            TrigSource = TriggerSource.Internal;
            TrigIntStartLevel = 8;
            TrigIntFilter = 15;
            TrigExtEdge = TriggerEdge.Disabled;
            PeakSampsToAvg = 10;
            AreaLimitUpper = 85;
            AreaLimitLower = 25;
            AreaAnalysisMeth = AnalysisMethod.Area;
            AFactLimit1 = 30;
            AFactLimit2 = 75;
            AFactAnalysisMeth = AnalysisMethod.Area;
            AlignmentHeight = 75;
            AlignmentSlope = AlignmentSlope.FallingEdge;
            Sensitivity = 0;
            TolGPeakLower = 60;
            TolGPeakUpper = 60;
            TolGAreaLower = 180;
            TolGAreaUpper = 180;
            TolGAFactLower = 200;
            TolGAFactUpper = 200;
            TolGPeakMin = 2;
            TolGPeakMax = 1000;
            TolSSigmaLimit = 30;
            TolSIdleReset = 20;
            TolSigMinPeak = 20;
            TolSigMinArea = 60;
            TolSigMinAFact = 60;
            ConsFailGross = 1;
            ConsFailSigma = 2;
            ConsPassSigma = 2;
            MaxProcDev = 100;
            AdcFullScaleValueRaw = 3682;
            HrEnvBandUpper = 10;
            HrEnvBandLower = 10;
            VrEnvBandUpper = 10;
            VrEnvBandLower = 10;
            EncEndPoint = 20000;
            EncStartPoint = 20000;
            EncStopPoint = 20000;
            EncTotalCycle = 20000;
            HighInsulationEnabled = true;
            HighInsulationSensitivity = 2;

            // Runs after every assignment above, so the reset covers all of them; any assignment
            // moved below it would fall outside it.
            ResetModified();
        }

        /// <summary>
        /// Builds from text alone, with Response left null.
        /// </summary>
        public ChannelSettings(string data) : this(null, data) { }

        /// <summary>
        /// Asks the base for a blank record 170 characters long, matching the end of the last
        /// field.
        /// </summary>
        internal ChannelSettings() : base(170, null, SettingsType.Channel) { }

        internal ChannelSettings(IResponse response, string data) : base(data, response, SettingsType.Channel) { }

        /// <summary>
        /// Once built, the same object is returned on every call, so a change made through it is
        /// seen by every later caller; Clone it before editing.
        /// </summary>
        public static IChannelSettings Default
        {
            get
            {
                if (_default == null)
                {
                    ChannelSettings settings = new ChannelSettings(); //170 byte detault array
                    settings.SetDefault();
                    _default = settings;
                }
                return _default;
            }
        }

        // placeholder functions
        public void WriteXmlElements(XmlWriter w) { }
        /// <summary>
        /// Writes nothing and always returns false, leaving error null.
        /// </summary>
        public bool WriteFriendlyFormat(StreamWriter writer, out Exception error)
        { error = null; return false; }

        #region Unsupported Properties

        /// <summary>
        /// Every get and set in this region throws NotSupportedException, so code that handles
        /// IChannelSettings in general must not touch these members on this class.
        /// </summary>
        public bool AtrEnabled
        {
            get { throw new NotSupportedException("Wrong CFM - AtrEnabled not supported."); }
            set { throw new NotSupportedException("Wrong CFM - AtrEnabled not supported."); }
        }

        public byte AtrSampleRate
        {
            get { throw new NotSupportedException("Wrong CFM - AtrSampleRate not supported."); }
            set { throw new NotSupportedException("Wrong CFM - AtrSampleRate not supported."); }
        }

        public byte AtrCalcRate
        {
            get { throw new NotSupportedException("Wrong CFM - AtrCalcRate not supported."); }
            set { throw new NotSupportedException("Wrong CFM - AtrCalcRate not supported."); }
        }

        public ushort LearnTolerance
        {
            get { throw new NotSupportedException("Wrong CFM - LearnTolerance not supported."); }
            set { throw new NotSupportedException("Wrong CFM - LearnTolerance not supported."); }
        }
        public ushort LearnCyclesMin
        {
            get { throw new NotSupportedException("Wrong CFM - LearnCyclesMin not supported."); }
            set { throw new NotSupportedException("Wrong CFM - LearnCyclesMin not supported."); }
        }
        public ushort LearnCyclesMax
        {
            get { throw new NotSupportedException("Wrong CFM - LearnCyclesMax not supported."); }
            set { throw new NotSupportedException("Wrong CFM - LearnCyclesMax not supported."); }
        }
        public ushort LearnGain
        {
            get { throw new NotSupportedException("Wrong CFM - LearnGain not supported."); }
            set { throw new NotSupportedException("Wrong CFM - LearnGain not supported."); }
        }

        #endregion
    }
}
