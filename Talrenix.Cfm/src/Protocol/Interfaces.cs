/*
 * Declares the contracts for parsed device replies and editable settings, so callers can work
 * without knowing the concrete layout. IResponse is the base of every reply, and ICurveResponse
 * adds a curve's header values and samples. ISettings ties a settings object to its SettingsType
 * and its source reply, and tracks edits through Modified and ResetModified. IChannelSettings and
 * IDeviceSettings add the editable fields, Clone, and XML and text export. ICalibrationSettings
 * stands apart from ISettings and only reads a slope and an intercept.
 */
using System;
using System.IO;
using System.Xml;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// A reply parsed from the device, text or binary.
    /// </summary>
    public interface IResponse
    {
        string Command { get; }
        byte[] ToBytes();
    }

    /// <summary>
    /// A curve reply: the 89-byte header fields in wire order, then the samples. The log export
    /// takes its columns from these properties, in this order.
    /// </summary>
    public interface ICurveResponse : IResponse
    {
        byte Channel { get; }
        ushort ActPeak { get; }
        ushort ActArea { get; }
        ushort ActAFact { get; }
        /// <summary>
        /// Gross bits are 0x0001 to 0x0020, sigma bits 0x0040 to 0x0800, and high insulation is
        /// 0x1000; zero means good. For example, 0x0041 is GrossPeakUT plus SigmaPeakUT.
        /// TestResultRegions and TestResultCfm1000 use the same bit values, so a value can be cast
        /// to them for their wording.
        /// </summary>
        TestResult TestResult { get; }
        uint CtrPass { get; }
        uint CtrFailSigma { get; }
        uint CtrFailGross { get; }
        ushort FSTime { get; }
        ushort TargPeakRaw { get; }
        ushort TargPeakConv { get; }
        ushort TolGPeakCoL { get; }
        ushort TolGPeakCoU { get; }
        ushort TolGAreaCoL { get; }
        ushort TolGAreaCoU { get; }
        ushort TolGAFactCoL { get; }
        ushort TolGAFactCoU { get; }
        ushort TolSPeakCoL { get; }
        ushort TolSPeakCoU { get; }
        ushort TolSAreaCoL { get; }
        ushort TolSAreaCoU { get; }
        ushort TolSAFactCoL { get; }
        ushort TolSAFactCoU { get; }
        ushort VrLoc1_COLoc1 { get; }
        ushort VrLoc2_COLoc2 { get; }
        ushort HrLoc1_COLoc3 { get; }
        ushort HrLoc2_COLoc4 { get; }
        /// <summary>
        /// The only signed header value; every other header field is unsigned.
        /// </summary>
        short AlignOffset { get; }
        ushort AlignHeight { get; }
        ushort TargHrNorm { get; }
        ushort TargVrNorm { get; }
        ushort ActA1CDALwr { get; }
        ushort ActAreaCDALwr { get; }
        ushort ActAFactCDALwr { get; }
        ushort CPK { get; }
        ushort VR_0 { get; }
        ushort VR_100 { get; }
        uint CtrFailHiInsul { get; }
        ushort ChannelGain { get; }
        /// <summary>
        /// The only member of ICurveResponse with a setter, so it can be changed after the reply is
        /// built.
        /// </summary>
        int FullScaleAdc { get; set; }
        ushort[] Data { get; }
        void WriteXmlElements(XmlWriter w);
        /// <summary>
        /// The outcome comes back as the bool plus the exception in error, not only as a thrown
        /// exception.
        /// </summary>
        bool WriteFriendlyFormat(StreamWriter writer, out Exception error);
    }

    public interface ISettings
    {
        bool Modified { get; }
        void ResetModified();
        SettingsType GetSettingsType();
        IResponse Response { get; }
    }

    /// <summary>
    /// Channel settings of either layout (ChannelSettings or ChannelSettingsNT). Members whose
    /// type differs between the two stay off.
    /// </summary>
    public interface IChannelSettings : ISettings
    {
        /// <summary>
        /// Declared as ushort here, while ICurveResponse.Channel is a byte.
        /// </summary>
        ushort Channel { get; set; }
        bool Enabled { get; set; }
        SensorUnits SensorUnits { get; set; }
        uint SensorRange { get; set; }
        uint TrigPreTrigTime { get; set; }
        uint TrigDurationTime { get; set; }
        ushort TrigIntStartLevel { get; set; }
        /// <summary>
        /// Bits are Peak 1, Area 2 and AreaFactor 4; HR and Reg1 alias Area, and VR and Reg2 alias
        /// AreaFactor, so Peak | VR is 5.
        /// </summary>
        GrossAnalysis GrossAnaEnabled { get; set; }
        ushort PeakSampsToAvg { get; set; }
        ushort AreaLimitUpper { get; set; }
        ushort AreaLimitLower { get; set; }
        ushort AFactLimit1 { get; set; }
        ushort AFactLimit2 { get; set; }
        ushort AlignmentHeight { get; set; }
        AlignmentSlope AlignmentSlope { get; set; }
        uint TolGPeakLower { get; set; }
        uint TolGPeakUpper { get; set; }
        uint TolGAreaLower { get; set; }
        uint TolGAreaUpper { get; set; }
        uint TolGAFactLower { get; set; }
        uint TolGAFactUpper { get; set; }
        uint TolGPeakMin { get; set; }
        uint TolGPeakMax { get; set; }
        uint TolSSigmaLimit { get; set; }
        uint TolSIdleReset { get; set; }
        /// <summary>
        /// Uses the same bit values as GrossAnaEnabled, but without the region aliases.
        /// </summary>
        SigmaAnalysis SigmaAnaEnabled { get; set; }
        uint TolSigMinPeak { get; set; }
        uint TolSigMinArea { get; set; }
        uint TolSigMinAFact { get; set; }
        byte ConsFailGross { get; set; }
        byte ConsFailSigma { get; set; }
        uint MaxProcDev { get; set; }
        uint AdcFullScaleValueRaw { get; set; }
        uint TrigExtTimeout { get; set; }
        bool HighInsulationEnabled { get; set; }
        ushort HighInsulationSensitivity { get; set; }
        ushort BasicModeSensitivity { get; set; }
        /// <summary>
        /// UnselectedSensor is 0xFF, outside the 0 to 3 range of the real modes.
        /// </summary>
        SensorMode SensorMode { get; set; }
        ShutdownResetMethod ShutdownResetMethod { get; set; }
        /// <summary>
        /// Shares its numbering with ShutdownResetMethod except at 3, which is Timer there and
        /// Password here.
        /// </summary>
        ShutdownResetMethod_G3 ShutdownResetMethod_G3 { get; set; }
        bool GrossOutputExtFunc { get; set; }
        bool BasicModeEnabled { get; set; }
        byte ConsPassSigma { get; set; }
        SigmaOPResetMethod_G3 SigmaOPResetMethod_G3 { get; set; }
        bool BasicAdvModeChanged { get; set; }
        /// <summary>
        /// The ATR and learn members below are declared on IDeviceSettings as well.
        /// </summary>
        bool AtrEnabled { get; set; }
        byte AtrSampleRate { get; set; }
        byte AtrCalcRate { get; set; }
        ushort LearnTolerance { get; set; }
        ushort LearnCyclesMin { get; set; }
        ushort LearnCyclesMax { get; set; }
        ushort LearnGain { get; set; }
        IChannelSettings Clone();
        void WriteXmlElements(XmlWriter w);
        bool WriteFriendlyFormat(StreamWriter writer, out Exception error);
    }

    /// <summary>
    /// Device settings of either layout (DeviceSettings or DeviceSettingsNT).
    /// </summary>
    public interface IDeviceSettings : ISettings
    {
        bool KeyToLearn { get; set; }
        bool StopAfterLearn { get; set; }
        ushort LearnTolerance { get; set; }
        ushort LearnCyclesMin { get; set; }
        ushort LearnCyclesMax { get; set; }
        ushort LearnGain { get; set; }
        bool AtrEnabled { get; set; }
        byte AtrSampleRate { get; set; }
        byte AtrCalcRate { get; set; }
        byte ActiveChannels { get; set; }
        byte LearnTimeoutEnable { get; set; }
        uint LearnTimeout { get; set; }
        IDeviceSettings Clone();
        void WriteXmlElements(XmlWriter w);
        bool WriteFriendlyFormat(StreamWriter writer, out Exception error);
    }

    /// <summary>
    /// Does not extend ISettings, so it has no Modified flag, SettingsType or source reply, and
    /// both values are read-only.
    /// </summary>
    public interface ICalibrationSettings
    {
        int Slope { get; }
        int Intercept { get; }
        bool WriteFriendlyFormat(StreamWriter writer, out Exception error);
    }
}
