/*
 * Exposes one channel's settings as typed properties over a fixed-layout text record held in the
 * inherited data buffer. Each field is either a run of hexadecimal characters or a single flag
 * character at a fixed offset. Getters parse the characters at their offset on every read, and
 * setters pass hex text back to the inherited Set, so the record text is the only stored state
 * apart from BasicAdvModeChanged. Clone copies that text into a new instance. Two writers render
 * the parsed values: one as XML with a boolean child per enum member, one as comma-separated
 * name/value lines. A block of properties throws NotSupportedException on any access.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// The fields below cover every character position from 0 through 140 with no gaps. The last
    /// field, SigmaOPResetMethod_G3, starts at 139 and is two characters wide, which gives the 141
    /// that the parameterless constructor passes to the base.
    /// </summary>
    public class ChannelSettingsNT : Settings, IChannelSettings
    {
		/// <summary>
		/// Two hex characters at offsets 0 and 1, so a read yields at most 0xFF = 255 even though
		/// the type is UInt16; for example "0A" reads as 10. A character outside 0-9 and A-F makes
		/// the Parse call throw FormatException, as it does in every hex getter here when the
		/// record is malformed.
		/// </summary>
		public UInt16 Channel
		{
			get { return UInt16.Parse(data.ToString(0, 2), NumberStyles.HexNumber); }
			// ToString("X") gives uppercase hex without leading zeros, so 10 is passed as "A", one
			// character, together with offset 0 and width 2. A value of 256 or more yields three
			// or more characters for this two-character field.
			set { Set(value.ToString("X"), 0, 2); }
		}
		public Mode ChannelStatus
		{
			// One hex character at offset 2, so the raw value is 0 to 15. It is cast to Mode
			// without checking that it names a member, and an unnamed value compares unequal to
			// every member tested in WriteXmlElements.
			get { return (Mode) Byte.Parse(data.ToString(2, 1), NumberStyles.HexNumber); }
			// For an enum, ToString("X") pads with leading zeros to two hex digits per byte of the
			// enum's underlying type, unlike the integer setters. The length of the text passed
			// for this one-character field therefore depends on that underlying type; the same
			// holds for every enum setter in this class.
			set { Set(value.ToString("X"), 2, 1); }
		}
		public bool Enabled
		{
			// Only the character '1' reads as true; '0' or any other character reads as false, so
			// an unexpected flag character never raises an error here.
			get { return data[3] == '1'; }
			// Flags go through the bool overload of Set, which takes an offset but no width,
			// matching the single-character read above.
			set { Set(value, 3); }
		}
		public SensorUnits SensorUnits
		{
			get { return (SensorUnits)Byte.Parse(data.ToString(4, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 4, 1); }
		}
		public UInt32 SensorRange
		{
			// Four hex characters at offsets 5 to 8, so the largest readable value is 0xFFFF =
			// 65535 although the type is UInt32; for example "03E8" reads as 1000. A setter value
			// above 65535, such as 70000, formats as "11170", five characters for a four-character
			// field.
			get { return UInt32.Parse(data.ToString(5, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 5, 4); }
		}
		public UInt32 TrigPreTrigTime
		{
			get { return UInt32.Parse(data.ToString(9, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 9, 4); }
		}
		public UInt32 TrigDurationTime
		{
			get { return UInt32.Parse(data.ToString(13, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 13, 4); }
		}
		public UInt16 TrigIntStartLevel
		{
			// Only two hex characters (17 and 18), so the value read is 0 to 255.
			get { return UInt16.Parse(data.ToString(17, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 17, 2); }
		}
		public UInt32 TrigIntFilter
		{
			get { return UInt32.Parse(data.ToString(19, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 19, 4); }
		}
		public GrossAnalysis GrossAnaEnabled
		{
			// One hex character at offset 23, read as 0 to 15 and cast to GrossAnalysis; the XML
			// writer emits this under the element name GrossAnalysis, not the property name.
			get { return (GrossAnalysis)Byte.Parse(data.ToString(23, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 23, 1); }
		}
		public UInt16 PeakSampsToAvg
		{
			get { return UInt16.Parse(data.ToString(24, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 24, 2); }
		}
		public UInt16 AreaLimitUpper
		{
			get { return UInt16.Parse(data.ToString(26, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 26, 2); }
		}
		public UInt16 AreaLimitLower
		{
			get { return UInt16.Parse(data.ToString(28, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 28, 2); }
		}
		public UInt16 AFactLimit1
		{
			get { return UInt16.Parse(data.ToString(30, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 30, 2); }
		}
		public UInt16 AFactLimit2
		{
			get { return UInt16.Parse(data.ToString(32, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 32, 2); }
		}
		public UInt16 AlignmentHeight
		{
			get { return UInt16.Parse(data.ToString(34, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 34, 2); }
		}
		public AlignmentSlope AlignmentSlope
		{
			// A single character at offset 36, cast to AlignmentSlope without range checking.
			get { return (AlignmentSlope)Byte.Parse(data.ToString(36, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 36, 1); }
		}
		public UInt32 TolGPeakLower
		{
			// The eight TolG fields occupy consecutive four-character slots starting at 37, 41,
			// 45, 49, 53, 57, 61 and 65. The last slot ends at 68, just before TolSSigmaLimit at
			// 69.
			get { return UInt32.Parse(data.ToString(37, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 37, 4); }
		}
		public UInt32 TolGPeakUpper
		{
			get { return UInt32.Parse(data.ToString(41, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 41, 4); }
		}
		public UInt32 TolGAreaLower
		{
			get { return UInt32.Parse(data.ToString(45, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 45, 4); }
		}
		public UInt32 TolGAreaUpper
		{
			get { return UInt32.Parse(data.ToString(49, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 49, 4); }
		}
		public UInt32 TolGAFactLower
		{
			get { return UInt32.Parse(data.ToString(53, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 53, 4); }
		}
		public UInt32 TolGAFactUpper
		{
			get { return UInt32.Parse(data.ToString(57, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 57, 4); }
		}
		public UInt32 TolGPeakMin
		{
			get { return UInt32.Parse(data.ToString(61, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 61, 4); }
		}
		public UInt32 TolGPeakMax
		{
			get { return UInt32.Parse(data.ToString(65, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 65, 4); }
		}
		public UInt32 TolSSigmaLimit
		{
			get { return UInt32.Parse(data.ToString(69, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 69, 4); }
		}
		public UInt32 TolSIdleReset
		{
			get { return UInt32.Parse(data.ToString(73, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 73, 4); }
		}
		public SigmaAnalysis SigmaAnaEnabled
		{
			// One character at offset 77, read as 0 to 15 and cast to SigmaAnalysis.
			get { return (SigmaAnalysis)Byte.Parse(data.ToString(77, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 77, 1); }
		}
		public UInt32 TolSigMinPeak
		{
			get { return UInt32.Parse(data.ToString(78, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 78, 4); }
		}
		public UInt32 TolSigMinArea
		{
			get { return UInt32.Parse(data.ToString(82, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 82, 4); }
		}
		public UInt32 TolSigMinAFact
		{
			get { return UInt32.Parse(data.ToString(86, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 86, 4); }
		}
		public byte ConsFailGross
		{
			// A byte stored as one hex character, so only 0 to 15 can be read back. A setter value
			// of 16 formats as "10", two characters for a one-character field.
			get { return byte.Parse(data.ToString(90, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 90, 1); }
		}
		public byte ConsFailSigma
		{
			get { return byte.Parse(data.ToString(91, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 91, 1); }
		}
		public UInt32 MaxProcDev
		{
			get { return UInt32.Parse(data.ToString(92, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 92, 4); }
		}
		public CurveSendMax CurveSendMax
		{
			// Four characters at offsets 96 to 99 are parsed as UInt32 and then cast to
			// CurveSendMax, so the raw value can be 0 to 65535 before the cast.
			get { return (CurveSendMax)UInt32.Parse(data.ToString(96, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 96, 4); }
		}
		public UInt32 CurveSendRes
		{
			// Declared UInt32 but only two characters wide (100 and 101), so reads give 0 to 255.
			get { return UInt32.Parse(data.ToString(100, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 100, 2); }
		}
		public UInt32 AdcFullScaleValueRaw
		{
			get { return UInt32.Parse(data.ToString(102, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 102, 4); }
		}
		public UInt32 TrigExtTimeout
		{
			get { return UInt32.Parse(data.ToString(106, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 106, 4); }
		}
		public UInt32 TimePerSample
		{
			get { return UInt32.Parse(data.ToString(110, 4), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 110, 4); }
		}
		public bool AtrEnabled
		{
			// Flag character at offset 114; only '1' reads as true.
			get { return data[114] == '1'; }
			set { Set(value, 114); }
		}
		public byte AtrSampleRate
		{
			// One hex character at offset 115, giving 0 to 15.
			get { return byte.Parse(data.ToString(115, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 115, 1); }
		}
		public byte AtrCalcRate
		{
			get { return byte.Parse(data.ToString(115, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 115, 2); }
		}
		public UInt16 LearnTolerance
		{
			get { return UInt16.Parse(data.ToString(117, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 117, 2); }
		}
		public UInt16 LearnCyclesMin
		{
			get { return UInt16.Parse(data.ToString(119, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 119, 2); }
		}
		public UInt16 LearnCyclesMax
		{
			get { return UInt16.Parse(data.ToString(121, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 121, 2); }
		}
		public UInt16 LearnGain
		{
			get { return UInt16.Parse(data.ToString(123, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 123, 2); }
		}
		public bool HighInsulationEnabled
		{
			// Flag character at offset 125; only '1' reads as true.
			get { return data[125] == '1'; }
			set { Set(value, 125); }
		}
        public UInt16 HighInsulationSensitivity
		{
            get { return UInt16.Parse(data.ToString(126, 2), NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 126, 2); }
        }
		public SensorMode SensorMode
		{
			// Two characters at offsets 128 and 129, parsed as UInt16 (0 to 255) and cast to
			// SensorMode.
			get { return (SensorMode)UInt16.Parse(data.ToString(128, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 128, 2); }
		}
		public SensorType SensorType
		{
			get { return (SensorType)Byte.Parse(data.ToString(130, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 130, 1); }
		}
		public AvailableSensorModes AvailableSensorModes
		{
			// Two characters at offsets 131 and 132, cast to AvailableSensorModes. The XML writer
			// compares this by equality, so a value that equals no single listed member writes
			// "false" in every child.
			get { return (AvailableSensorModes)UInt16.Parse(data.ToString(131, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 131, 2); }
		}
		public AvailableSensorTypes AvailableSensorTypes
		{
			get { return (AvailableSensorTypes)Byte.Parse(data.ToString(133, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 133, 1); }
		}

        public ShutdownResetMethod ShutdownResetMethod
		{
			// Reads the same two characters (134 and 135) as ShutdownResetMethod_G3 below, as a
			// different enum type. Writing either property changes what the other reads.
			get { return (ShutdownResetMethod)UInt16.Parse(data.ToString(134, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 134, 2); }
		}
		public ShutdownResetMethod_G3 ShutdownResetMethod_G3
		{
			// Same offset and width as ShutdownResetMethod; only the enum type used to interpret
			// the number differs.
			get { return (ShutdownResetMethod_G3)UInt16.Parse(data.ToString(134, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 134, 2); }
		}

		public bool GrossOutputExtFunc
		{
			// Flag characters for GrossOutputExtFunc (136) and BasicModeEnabled (137) follow
			// directly after the shared reset-method field.
			get { return data[136] == '1'; }
			set { Set(value, 136); }
		}
		public bool BasicModeEnabled
		{
			get { return data[137] == '1'; }
			set { Set(value, 137); }
		}
		public byte ConsPassSigma
		{
			get { return byte.Parse(data.ToString(138, 1), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 138, 1); }
		}
		public SigmaOPResetMethod_G3 SigmaOPResetMethod_G3
		{
			// The final field, at offsets 139 and 140; with it the record spans 141 characters.
			get { return (SigmaOPResetMethod_G3)UInt16.Parse(data.ToString(139, 2), NumberStyles.HexNumber); }
			set { Set(value.ToString("X"), 139, 2); }
		}
		/// <summary>
		/// Held only in memory, not in the record text. Clone does not carry it over, so a copy
		/// starts with false. WriteXmlElements writes it, but WriteFriendlyFormat does not.
		/// </summary>
		public bool BasicAdvModeChanged { get; set; }

		/// <summary>
		/// Intentionally leaves the record text and BasicAdvModeChanged as they are.
		/// </summary>
		public override void SetDefault() { }
		
        /// <summary>
        /// Builds the copy from a string snapshot of the record rather than from the original
        /// buffer. Through the public constructor the copy gets a null response.
        /// </summary>
        public IChannelSettings Clone()
        {
            return new ChannelSettingsNT(data.ToString());
        }

        /// <summary>
        /// Wraps already-formatted record text with no associated response.
        /// </summary>
        public ChannelSettingsNT(string data)
            : this(null, data)
        {
        }

        /// <summary>
        /// Passes the record length 141 first, where the response constructor passes the text
        /// first.
        /// </summary>
        internal ChannelSettingsNT()
            : base(141, null, SettingsType.Channel)
        {
        }

        /// <summary>
        /// Keeps the response alongside the record text, both passed to the base with
        /// SettingsType.Channel.
        /// </summary>
        internal ChannelSettingsNT(IResponse response, string data)
            : base(data, response, SettingsType.Channel)
		{
        }

        /// <summary>
        /// Writes one ChannelSettingsNT element without starting or ending a document, so the
        /// caller must position the writer where an element is allowed and later close or flush it.
        /// Numbers are written as element text. Each enum becomes a parent element with one child
        /// per listed member holding "true" or "false". Every value is parsed from the record on
        /// each access, so a malformed record throws partway through, after earlier elements have
        /// already been written.
        /// </summary>
        public void WriteXmlElements(XmlWriter w)
		{
			w.WriteStartElement("ChannelSettingsNT");
			w.WriteElementString("Channel", Channel.ToString());
			w.WriteStartElement("ChannelStatus");
			// Invariant-culture bool text lowercased gives "true" or "false"; a child is "true"
			// only where ChannelStatus equals that member.
			w.WriteElementString("Run", (ChannelStatus == Mode.Run).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Learn", (ChannelStatus == Mode.Learn).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("NoLearn", (ChannelStatus == Mode.NoLearn).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("ShutDown", (ChannelStatus == Mode.ShutDown).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("LearnFail", (ChannelStatus == Mode.LearnFail).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			// Plain flags are written as a single lowercase "true" or "false" element rather than
			// as a group.
			w.WriteElementString("Enabled", Enabled.ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteStartElement("SensorUnits");
			// SensorUnits is read once per child, so each of these four comparisons reparses
			// offset 4.
			w.WriteElementString("LB", (SensorUnits == SensorUnits.LB).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("KG", (SensorUnits == SensorUnits.KG).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("uStrn", (SensorUnits == SensorUnits.uStrn).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("N", (SensorUnits == SensorUnits.N).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteElementString("SensorRange", SensorRange.ToString());
			w.WriteElementString("TrigPreTrigTime", TrigPreTrigTime.ToString());
			w.WriteElementString("TrigDurationTime", TrigDurationTime.ToString());
			w.WriteElementString("TrigIntStartLevel", TrigIntStartLevel.ToString());
			w.WriteElementString("TrigIntFilter", TrigIntFilter.ToString());
			w.WriteStartElement("GrossAnalysis");
			w.WriteElementString("None", (GrossAnaEnabled == GrossAnalysis.None).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Peak", (GrossAnaEnabled == GrossAnalysis.Peak).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Area", (GrossAnaEnabled == GrossAnalysis.Area).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("AreaFactor", (GrossAnaEnabled == GrossAnalysis.AreaFactor).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteElementString("PeakSampsToAvg", PeakSampsToAvg.ToString());
			w.WriteElementString("AreaLimitUpper", AreaLimitUpper.ToString());
			w.WriteElementString("AreaLimitLower", AreaLimitLower.ToString());
			w.WriteElementString("AFactLimit1", AFactLimit1.ToString());
			w.WriteElementString("AFactLimit2", AFactLimit2.ToString());
			w.WriteElementString("AlignmentHeight", AlignmentHeight.ToString());
			w.WriteStartElement("AlignmentSlope");
			w.WriteElementString("RisingEdge", (AlignmentSlope == AlignmentSlope.RisingEdge).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("FallingEdge", (AlignmentSlope == AlignmentSlope.FallingEdge).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SlopePeak", (AlignmentSlope == AlignmentSlope.SlopePeak).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteElementString("TolGPeakLower", TolGPeakLower.ToString());
			w.WriteElementString("TolGPeakUpper", TolGPeakUpper.ToString());
			w.WriteElementString("TolGAreaLower", TolGAreaLower.ToString());
			w.WriteElementString("TolGAreaUpper", TolGAreaUpper.ToString());
			w.WriteElementString("TolGAFactLower", TolGAFactLower.ToString());
			w.WriteElementString("TolGAFactUpper", TolGAFactUpper.ToString());
			w.WriteElementString("TolGPeakMin", TolGPeakMin.ToString());
			w.WriteElementString("TolGPeakMax", TolGPeakMax.ToString());
			w.WriteElementString("TolSSigmaLimit", TolSSigmaLimit.ToString());
			w.WriteElementString("TolSIdleReset", TolSIdleReset.ToString());
			w.WriteStartElement("SigmaAnalysis");
			w.WriteElementString("None", (SigmaAnaEnabled == SigmaAnalysis.None).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Peak", (SigmaAnaEnabled == SigmaAnalysis.Peak).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Area", (SigmaAnaEnabled == SigmaAnalysis.Area).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("AreaFactor", (SigmaAnaEnabled == SigmaAnalysis.AreaFactor).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteElementString("TolSigMinPeak", TolSigMinPeak.ToString());
			w.WriteElementString("TolSigMinArea", TolSigMinArea.ToString());
			w.WriteElementString("TolSigMinAFact", TolSigMinAFact.ToString());
			w.WriteElementString("ConsFailGross", ConsFailGross.ToString());
			w.WriteElementString("ConsFailSigma", ConsFailSigma.ToString());
			w.WriteElementString("MaxProcDev", MaxProcDev.ToString());
			w.WriteStartElement("CurveSendMax");
			// CurveSendMax is compared against its three listed members; any other raw value from
			// the four-character field leaves all three children "false".
			w.WriteElementString("EndOfCurve", (CurveSendMax == CurveSendMax.EndOfCurve).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("EndOfBuffer", (CurveSendMax == CurveSendMax.EndOfBuffer).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("SetSamples", (CurveSendMax == CurveSendMax.SetSamples).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteElementString("CurveSendRes", CurveSendRes.ToString());
			w.WriteElementString("AdcFullScaleValueRaw", AdcFullScaleValueRaw.ToString());
			w.WriteElementString("TrigExtTimeout", TrigExtTimeout.ToString());
			w.WriteElementString("TimePerSample", TimePerSample.ToString());
			w.WriteElementString("AtrEnabled", AtrEnabled.ToString());
			w.WriteElementString("AtrCalcRate", AtrCalcRate.ToString());
			w.WriteElementString("LearnTolerance", LearnTolerance.ToString());
			w.WriteElementString("LearnCyclesMin", LearnCyclesMin.ToString());
			w.WriteElementString("LearnCyclesMax", LearnCyclesMax.ToString());
			w.WriteElementString("LearnGain", LearnGain.ToString());
			w.WriteElementString("HighInsulationSensitivity", HighInsulationSensitivity.ToString());
			w.WriteStartElement("SensorMode");
			// SensorMode comes from two characters; a raw value matching none of the four listed
			// modes writes "false" in all four children.
			w.WriteElementString("ACCompression", (SensorMode == SensorMode.ACCompression).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("ACTension", (SensorMode == SensorMode.ACTension).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("DCCompression", (SensorMode == SensorMode.DCCompression).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("DCTension", (SensorMode == SensorMode.DCTension).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteStartElement("SensorType");
			w.WriteElementString("Current", (SensorType == SensorType.Current).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Voltage", (SensorType == SensorType.Voltage).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteStartElement("AvailableSensorModes");
			// The None child is "true" only when the two-character field holds the value of
			// AvailableSensorModes.None exactly.
			w.WriteElementString("None", (AvailableSensorModes == AvailableSensorModes.None).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("ACCompression", (AvailableSensorModes == AvailableSensorModes.ACCompression).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("ACTension", (AvailableSensorModes == AvailableSensorModes.ACTension).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("DCCompression", (AvailableSensorModes == AvailableSensorModes.DCCompression).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("DCTension", (AvailableSensorModes == AvailableSensorModes.DCTension).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteStartElement("AvailableSensorTypes");
			w.WriteElementString("None", (AvailableSensorTypes == AvailableSensorTypes.None).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Current", (AvailableSensorTypes == AvailableSensorTypes.Current).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Voltage", (AvailableSensorTypes == AvailableSensorTypes.Voltage).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			// This group and the ShutdownResetMethod_G3 group below both come from offsets 134 and
			// 135. Which children are "true" in each depends on how that one number maps onto each
			// enum's members.
			w.WriteStartElement("ShutdownResetMethod");
			w.WriteElementString("None", (ShutdownResetMethod == ShutdownResetMethod.None).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Key", (ShutdownResetMethod == ShutdownResetMethod.Key).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Keypad", (ShutdownResetMethod == ShutdownResetMethod.Keypad).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Timer", (ShutdownResetMethod == ShutdownResetMethod.Timer).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input1", (ShutdownResetMethod == ShutdownResetMethod.Input1).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input2", (ShutdownResetMethod == ShutdownResetMethod.Input2).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input3", (ShutdownResetMethod == ShutdownResetMethod.Input3).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input4", (ShutdownResetMethod == ShutdownResetMethod.Input4).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input5", (ShutdownResetMethod == ShutdownResetMethod.Input5).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input6", (ShutdownResetMethod == ShutdownResetMethod.Input6).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteStartElement("ShutdownResetMethod_G3");
			w.WriteElementString("None", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.None).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Key", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.Key).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Keypad", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.Keypad).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Password", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.Password).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input1", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.Input1).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input2", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.Input2).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input3", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.Input3).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input4", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.Input4).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input5", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.Input5).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input6", (ShutdownResetMethod_G3 == ShutdownResetMethod_G3.Input6).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			w.WriteElementString("GrossOutputExtFunc", GrossOutputExtFunc.ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("BasicModeEnabled", BasicModeEnabled.ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("ConsPassSigma", ConsPassSigma.ToString());
			w.WriteStartElement("SigmaOPResetMethod_G3");
			// Same pattern for the field at offsets 139 and 140, the last in the record.
			w.WriteElementString("None", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.None).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Key", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.Key).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Keypad", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.Keypad).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Password", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.Password).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input1", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.Input1).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input2", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.Input2).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input3", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.Input3).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input4", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.Input4).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input5", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.Input5).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteElementString("Input6", (SigmaOPResetMethod_G3 == SigmaOPResetMethod_G3.Input6).ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
			// Comes from the in-memory flag, not the record, and is the last child before the root
			// element closes.
			w.WriteElementString("BasicAdvModeChanged", BasicAdvModeChanged.ToString(CultureInfo.InvariantCulture).ToLower());
			w.WriteEndElement();
		}

		/// <summary>
		/// Writes a human-readable block of "Name, value" lines and reports failure through the
		/// return value instead of throwing. Enum values print as their member name, or as the
		/// number when no member matches, and bools print as "True" or "False".
		/// </summary>
		public bool WriteFriendlyFormat(System.IO.StreamWriter writer, out Exception error)
		{
			bool ret = false;
			error = null;
			try
			{
				writer.WriteLine();
				// The header contains a comma, so it splits into two columns like the name/value
				// lines that follow.
				writer.WriteLine("CHANNEL {0} SETTINGS ----------, -------------------", Channel);
				writer.WriteLine();
                // Each line pairs a literal name with the value parsed at that moment, separated
                // by a comma and a space. For example, a Channel of 10 gives the header "CHANNEL
                // 10 SETTINGS ...".
                writer.WriteLine(string.Format(@"{0}, {1}", "ChannelStatus", ChannelStatus));
                writer.WriteLine(string.Format(@"{0}, {1}", "Enabled", Enabled));
                writer.WriteLine(string.Format(@"{0}, {1}", "SensorUnits", SensorUnits));
                writer.WriteLine(string.Format(@"{0}, {1}", "SensorRange", SensorRange));
                writer.WriteLine(string.Format(@"{0}, {1}", "TrigPreTrigTime", TrigPreTrigTime));
                writer.WriteLine(string.Format(@"{0}, {1}", "TrigDurationTime", TrigDurationTime));
                writer.WriteLine(string.Format(@"{0}, {1}", "TrigIntStartLevel", TrigIntStartLevel));
                writer.WriteLine(string.Format(@"{0}, {1}", "TrigIntFilter", TrigIntFilter));
                writer.WriteLine(string.Format(@"{0}, {1}", "GrossAnaEnabled", GrossAnaEnabled));
                writer.WriteLine(string.Format(@"{0}, {1}", "PeakSampsToAvg", PeakSampsToAvg));
                writer.WriteLine(string.Format(@"{0}, {1}", "AreaLimitUpper", AreaLimitUpper));
                writer.WriteLine(string.Format(@"{0}, {1}", "AreaLimitLower", AreaLimitLower));
                writer.WriteLine(string.Format(@"{0}, {1}", "AFactLimit1", AFactLimit1));
                writer.WriteLine(string.Format(@"{0}, {1}", "AFactLimit2", AFactLimit2));
                writer.WriteLine(string.Format(@"{0}, {1}", "AlignmentHeight", AlignmentHeight));
                writer.WriteLine(string.Format(@"{0}, {1}", "AlignmentSlope", AlignmentSlope));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolGPeakLower", TolGPeakLower));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolGPeakUpper", TolGPeakUpper));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolGAreaLower", TolGAreaLower));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolGAreaUpper", TolGAreaUpper));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolGAFactLower", TolGAFactLower));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolGAFactUpper", TolGAFactUpper));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolGPeakMin", TolGPeakMin));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolGPeakMax", TolGPeakMax));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolSSigmaLimit", TolSSigmaLimit));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolSIdleReset", TolSIdleReset));
                writer.WriteLine(string.Format(@"{0}, {1}", "SigmaAnaEnabled", SigmaAnaEnabled));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolSigMinPeak", TolSigMinPeak));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolSigMinArea", TolSigMinArea));
                writer.WriteLine(string.Format(@"{0}, {1}", "TolSigMinAFact", TolSigMinAFact));
                writer.WriteLine(string.Format(@"{0}, {1}", "ConsFailGross", ConsFailGross));
                writer.WriteLine(string.Format(@"{0}, {1}", "ConsFailSigma", ConsFailSigma));
                writer.WriteLine(string.Format(@"{0}, {1}", "MaxProcDev", MaxProcDev));
                writer.WriteLine(string.Format(@"{0}, {1}", "CurveSendMax", CurveSendMax));
                writer.WriteLine(string.Format(@"{0}, {1}", "CurveSendRes", CurveSendRes));
                writer.WriteLine(string.Format(@"{0}, {1}", "AdcFullScaleValueRaw", AdcFullScaleValueRaw));
                writer.WriteLine(string.Format(@"{0}, {1}", "TrigExtTimeout", TrigExtTimeout));
                writer.WriteLine(string.Format(@"{0}, {1}", "TimePerSample", TimePerSample));
                writer.WriteLine(string.Format(@"{0}, {1}", "AtrEnabled", AtrEnabled));
                // Unlike the XML output, this block also lists AtrSampleRate and
                // HighInsulationEnabled.
                writer.WriteLine(string.Format(@"{0}, {1}", "AtrSampleRate", AtrSampleRate));
                writer.WriteLine(string.Format(@"{0}, {1}", "AtrCalcRate", AtrCalcRate));
                writer.WriteLine(string.Format(@"{0}, {1}", "LearnTolerance", LearnTolerance));
                writer.WriteLine(string.Format(@"{0}, {1}", "LearnCyclesMin", LearnCyclesMin));
                writer.WriteLine(string.Format(@"{0}, {1}", "LearnCyclesMax", LearnCyclesMax));
                writer.WriteLine(string.Format(@"{0}, {1}", "LearnGain", LearnGain));
                writer.WriteLine(string.Format(@"{0}, {1}", "HighInsulationEnabled", HighInsulationEnabled));
                writer.WriteLine(string.Format(@"{0}, {1}", "HighInsulationSensitivity", HighInsulationSensitivity));
                writer.WriteLine(string.Format(@"{0}, {1}", "SensorMode", SensorMode));
                writer.WriteLine(string.Format(@"{0}, {1}", "SensorType", SensorType));
                writer.WriteLine(string.Format(@"{0}, {1}", "AvailableSensorModes", AvailableSensorModes));
                writer.WriteLine(string.Format(@"{0}, {1}", "AvailableSensorTypes", AvailableSensorTypes));
				writer.WriteLine(string.Format(@"{0}, {1}", "ShutdownResetMethod", ShutdownResetMethod));
				writer.WriteLine(string.Format(@"{0}, {1}", "ShutdownResetMethod_G3", ShutdownResetMethod_G3));
				writer.WriteLine(string.Format(@"{0}, {1}", "GrossOutputExtFunc", GrossOutputExtFunc));
                writer.WriteLine(string.Format(@"{0}, {1}", "BasicModeEnabled", BasicModeEnabled));
                writer.WriteLine(string.Format(@"{0}, {1}", "ConsPassSigma", ConsPassSigma));
                writer.WriteLine(string.Format(@"{0}, {1}", "SigmaOPResetMethod_G3", SigmaOPResetMethod_G3));
				// Set only after the last line has been written, so true means every line reached
				// the writer. The writer is not flushed here.
				ret = true;
			}
			catch (Exception ex)
			{
				// Catches failures from the writer or from a getter parsing a malformed record.
				// Lines written before the failure stay in the writer, and the exception is
				// returned through error rather than rethrown.
				error = ex;
			}
			return ret;
		}

        #region NotSupported

        /// <summary>
        /// Every property in this region throws NotSupportedException on both get and set. Neither
        /// XML nor friendly output reads any of them, so both writers can run without hitting these
        /// throws.
        /// </summary>
        public TriggerEdge TrigExtEdge
        {
            get { throw new NotSupportedException("Wrong CFM - TrigExtEdge not supported."); }
            set { throw new NotSupportedException("Wrong CFM - TrigExtEdge not supported."); }
        }
        public UInt16 BasicModeSensitivity
        {
            get { throw new NotSupportedException("Wrong CFM - BasicModeSensitivity not supported."); }
            set { throw new NotSupportedException("Wrong CFM - BasicModeSensitivity not supported."); }
        }
        public CommDevice CommDevice
        {
            get { throw new NotSupportedException("Wrong CFM - CommDevice not supported."); }
            set { throw new NotSupportedException("Wrong CFM - CommDevice not supported."); }
        }
        public TriggerSource TrigSource
        {
            get { throw new NotSupportedException("Wrong CFM - TrigSource not supported."); }
            set { throw new NotSupportedException("Wrong CFM - TrigSource not supported."); }
        }
        public AnalysisMethod AreaAnalysisMeth
        {
            get { throw new NotSupportedException("Wrong CFM - AreaAnalysisMeth not supported."); }
            set { throw new NotSupportedException("Wrong CFM - AreaAnalysisMeth not supported."); }
        }
        public AnalysisMethod AFactAnalysisMeth
        {
            get { throw new NotSupportedException("Wrong CFM - AFactAnalysisMeth not supported."); }
            set { throw new NotSupportedException("Wrong CFM - AFactAnalysisMeth not supported."); }
        }
        public int Sensitivity
        {
            get { throw new NotSupportedException("Wrong CFM - Sensitivity not supported."); }
            set { throw new NotSupportedException("Wrong CFM - Sensitivity not supported."); }
        }
        public int HrEnvBandUpper
        {
            get { throw new NotSupportedException("Wrong CFM - HrEnvBandUpper not supported."); }
            set { throw new NotSupportedException("Wrong CFM - HrEnvBandUpper not supported."); }
        }
        public int HrEnvBandLower
        {
            get { throw new NotSupportedException("Wrong CFM - HrEnvBandLower not supported."); }
            set { throw new NotSupportedException("Wrong CFM - HrEnvBandLower not supported."); }
        }
        public int VrEnvBandUpper
        {
            get { throw new NotSupportedException("Wrong CFM - VrEnvBandUpper not supported."); }
            set { throw new NotSupportedException("Wrong CFM - VrEnvBandUpper not supported."); }
        }
        public int VrEnvBandLower
        {
            get { throw new NotSupportedException("Wrong CFM - VrEnvBandLower not supported."); }
            set { throw new NotSupportedException("Wrong CFM - VrEnvBandLower not supported."); }
        }
        public int EncStartPoint
        {
            get { throw new NotSupportedException("Wrong CFM - EncStartPoint not supported."); }
            set { throw new NotSupportedException("Wrong CFM - EncStartPoint not supported."); }
        }
        public int EncEndPoint
        {
            get { throw new NotSupportedException("Wrong CFM - EncEndPoint not supported."); }
            set { throw new NotSupportedException("Wrong CFM - EncEndPoint not supported."); }
        }
        public int EncStopPoint
        {
            get { throw new NotSupportedException("Wrong CFM - EncStopPoint not supported."); }
            set { throw new NotSupportedException("Wrong CFM - EncStopPoint not supported."); }
        }
        public int EncTotalCycle
        {
            get { throw new NotSupportedException("Wrong CFM - EncTotalCycle not supported."); }
            set { throw new NotSupportedException("Wrong CFM - EncTotalCycle not supported."); }
        }
        #endregion
    }
}
