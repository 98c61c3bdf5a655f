/*
 * Represents output and input settings records as fixed-length hex text blocks, 17 characters for
 * an output and 6 for an input, with every property reading or writing its own fixed slice through
 * the base Settings class. Getters parse hex on each read and cast enum-backed fields from the
 * parsed number, so the text block is the only per-instance state. Each class exports itself as a
 * nested XML element, with enumerated fields spelled out as one true/false element per known
 * choice, or as comma-separated report lines. Each also keeps a lazily created shared Default
 * instance.
 */
namespace Talrenix.Cfm.Protocol
{
    using System;
    using System.Globalization;
    using System.Xml;
    using Talrenix.Utilities;
    using System.IO;

    public class OutputSettingsNT : Settings
    {
        /// <summary>
        /// Shared instance returned by Default; it is assigned only there, on first use.
        /// </summary>
        private static OutputSettingsNT _default;

        public int Number
        {
            // Position 0, one hex digit: only 0 to 15 can be shown, 'A' reading as 10. The value
            // also heads the text export, as in 'OUTPUT 3 SETTINGS'.
            get { return byte.Parse(data.ToString(0, 1), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 0, 1);
            }
        }

        public OutputMode Mode
        {
            // Positions 1 and 2 as a two-digit hex code, cast through ushort to OutputMode: '0A'
            // gives the member whose value is 10. A code with no matching member still casts
            // without error.
            get { return (OutputMode)(ushort)int.Parse(data.ToString(1, 2), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 1, 2);
            }
        }

        public AssignedChannel AssignedChannel
        {
            // Positions 3 and 4, decoded the same way as Mode; the input record keeps this field
            // in the same slice.
            get { return (AssignedChannel)(ushort)int.Parse(data.ToString(3, 2), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 3, 2);
            }
        }

        /// <summary>
        /// This means TIME (uS)
        /// </summary>
        public uint PulseDelay
        {
            // Positions 5 to 8 as four hex digits: '03E8' reads as 1000, and the range is 0 to
            // 65535.
            get { return uint.Parse(data.ToString(5, 4), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 5, 4);
            }
        }

        /// <summary>
        /// This means TIME (uS)
        /// </summary>
        public uint PulseDuration
        {
            // Positions 9 to 12, directly after PulseDelay, with the same four-digit range.
            get { return uint.Parse(data.ToString(9, 4), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 9, 4);
            }
        }

        public RelayState RelayState
        {
            // Position 13, a single hex digit cast through byte to RelayState.
            get { return (RelayState)(byte)int.Parse(data.ToString(13, 1), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 13, 1);
            }
        }

        public byte ChopperStation
        {
            // Position 14, one hex digit, so 0 to 15.
            get { return byte.Parse(data.ToString(14, 1), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 14, 1);
            }
        }

        public bool ChopInRun
        {
            // Positions 15 and 16 are flags that read true only for the character '1'; position 16
            // is the last of the 17 characters.
            get { return data[15] == '1'; }
            set
            {
                Set(value, 15);
            }
        }

        public bool ChopInLearn
        {
            get { return data[16] == '1'; }
            set
            {
                Set(value, 16);
            }
        }

        /// <summary>
        /// New instance built from the current text with no response attached; use it to get an
        /// object that is not the shared Default.
        /// </summary>
        public OutputSettingsNT Clone()
        {
            return new OutputSettingsNT(data.ToString());
        }

        /// <summary>
        /// Makes no change, so Default holds whatever the length-only constructor produced.
        /// </summary>
        public override void SetDefault()
        {
        }

        /// <summary>
        /// Each enumerated field becomes a group of boolean elements, one true when the stored code
        /// matches a listed member and all false when it matches none. ChopInRun and ChopInLearn
        /// are written with plain bool.ToString, so they read 'True' or 'False' rather than the
        /// lower-case form used for the other flags. Getter parse errors are not caught.
        /// </summary>
        internal void WriteXmlElements(System.Xml.XmlWriter w)
        {
            w.WriteStartElement("OutputSettingsNT");
            w.WriteElementString("Number", Number.ToString());
            w.WriteStartElement("OutputMode");
            w.WriteElementString("None", (Mode == OutputMode.None).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("PassOutput", (Mode == OutputMode.PassOutput).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("SigmaPassOutput", (Mode == OutputMode.SigmaPassOutput).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("SigmaFailOutput", (Mode == OutputMode.SigmaFailOutput).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("GrossFailOutput", (Mode == OutputMode.GrossFailOutput).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("Chopper", (Mode == OutputMode.Chopper).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("LearnOutput", (Mode == OutputMode.LearnOutput).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("DataValidOutput", (Mode == OutputMode.DataValidOutput).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("Ready", (Mode == OutputMode.Ready).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteEndElement();
            w.WriteStartElement("AssignedChannel");
            w.WriteElementString("Channel1", (AssignedChannel == AssignedChannel.Channel1).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("Channel2", (AssignedChannel == AssignedChannel.Channel2).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("Channel3", (AssignedChannel == AssignedChannel.Channel3).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("AllChannels", (AssignedChannel == AssignedChannel.AllChannels).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("NoChannels", (AssignedChannel == AssignedChannel.NoChannels).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteEndElement();
            w.WriteElementString("PulseDelay", PulseDelay.ToString());
            w.WriteElementString("PulseDuration", PulseDuration.ToString());
            w.WriteStartElement("RelayState");
            // The element names NormOpen and NormClosed stand for the RelayState members NO and
            // NC.
            w.WriteElementString("NormOpen", (RelayState == RelayState.NO).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("NormClosed", (RelayState == RelayState.NC).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteEndElement();
            w.WriteElementString("ChopperStation", ChopperStation.ToString());
            w.WriteElementString("ChopInRun", ChopInRun.ToString());
            w.WriteElementString("ChopInLearn", ChopInLearn.ToString());
            w.WriteEndElement();
        }

        /// <summary>
        /// Same contract as the device export: exceptions are returned in error and the result is
        /// true only when every line was written.
        /// </summary>
        public bool WriteFriendlyFormat(System.IO.StreamWriter writer, out Exception error)
        {
            // Set only after the last line is written; on an exception earlier lines stay in the
            // writer and error holds the exception. Enum fields print by member name, or as a
            // number when the code matches no member.
            bool isSuccess = false;
            error = null;
            try
            {
                writer.WriteLine();
                writer.WriteLine(string.Format("OUTPUT {0} SETTINGS ----------, -------------------", this.Number));
                writer.WriteLine();
                writer.WriteLine(string.Format("{0}, {1}", "Mode", Mode));
                writer.WriteLine(string.Format("{0}, {1}", "AssignedChannel", AssignedChannel));
                writer.WriteLine(string.Format("{0}, {1}", "PulseDelay", this.PulseDelay));
                writer.WriteLine(string.Format("{0}, {1}", "PulseDuration", this.PulseDuration));
                writer.WriteLine(string.Format("{0}, {1}", "RelayState", RelayState));
                writer.WriteLine(string.Format("{0}, {1}", "ChopperStation", this.ChopperStation));
                writer.WriteLine(string.Format("{0}, {1}", "ChopInRun", this.ChopInRun));
                writer.WriteLine(string.Format("{0}, {1}", "ChopInLearn", this.ChopInLearn));
                isSuccess = true;
            }
            catch (Exception ex)
            {
                error = ex;
            }

            return isSuccess;
        }

        /// <summary>
        /// Empty output block: passes only the length 17, the span from position 0 to the
        /// ChopInLearn flag at 16.
        /// </summary>
        internal OutputSettingsNT() : base(17, null, SettingsType.Output)
        {
        }

        /// <summary>
        /// Used by Clone; chains to the response constructor with a null response.
        /// </summary>
        internal OutputSettingsNT(string data)
            : this(null, data)
        {
        }

        internal OutputSettingsNT(IResponse response, string data) : base(data, response, SettingsType.Output)
        {
        }

        /// <summary>
        /// Built on first read and then shared: every caller gets the same object, so a change made
        /// through Default is seen by every later reader. Clone it for a private copy.
        /// </summary>
        public static OutputSettingsNT Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new OutputSettingsNT();
                    _default.SetDefault();
                }

                return _default;
            }
        }
    }

	/// <summary>
	/// Six-character input record: Number, Type and AssignedChannel sit at the same positions as in
	/// the output record, and InputEdge takes the last character.
	/// </summary>
	public class InputSettingsNT : Settings
	{
        private static InputSettingsNT _default;

        public int Number
        {
            get { return byte.Parse(data.ToString(0, 1), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 0, 1);
            }
        }

        public InputType Type
        {
            // Positions 1 and 2 as two hex digits cast through ushort to InputType; '06' gives the
            // member whose value is 6.
            get { return (InputType)(ushort)int.Parse(data.ToString(1, 2), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 1, 2);
            }
        }

        public AssignedChannel AssignedChannel
        {
            get { return (AssignedChannel)(ushort)int.Parse(data.ToString(3, 2), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 3, 2);
            }
        }

        public InputEdge InputEdge
        {
            // Position 5, the last character, one hex digit cast through byte to InputEdge.
            get { return (InputEdge)(byte)int.Parse(data.ToString(5, 1), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 5, 1);
            }
        }

        /// <summary>
        /// Copy built from the current text with no response attached.
        /// </summary>
        public InputSettingsNT Clone()
        {
            return new InputSettingsNT(data.ToString());
        }

        public override void SetDefault()
        {
        }

        /// <summary>
        /// Same pattern as the output export: one boolean element per listed InputType,
        /// AssignedChannel and InputEdge member, true only for the matching one.
        /// </summary>
        internal void WriteXmlElements(System.Xml.XmlWriter w)
        {
            w.WriteStartElement("InputSettingsNT");
            w.WriteElementString("Number", Number.ToString());
            w.WriteStartElement("InputType");
            w.WriteElementString("None", (Type == InputType.None).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("FiringPulse", (Type == InputType.FiringPulse).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("Learn", (Type == InputType.Learn).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("FailReset", (Type == InputType.FailReset).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("ChannelDisable", (Type == InputType.ChannelDisable).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("DataCapture", (Type == InputType.DataCapture).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("SchaeferHS", (Type == InputType.SchaeferHS).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteEndElement();
            w.WriteStartElement("AssignedChannel");
            w.WriteElementString("Channel1", (AssignedChannel == AssignedChannel.Channel1).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("Channel2", (AssignedChannel == AssignedChannel.Channel2).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("Channel3", (AssignedChannel == AssignedChannel.Channel3).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("AllChannels", (AssignedChannel == AssignedChannel.AllChannels).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("NoChannels", (AssignedChannel == AssignedChannel.NoChannels).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteEndElement();
            w.WriteStartElement("InputEdge");
            w.WriteElementString("Disabled", (InputEdge == InputEdge.Disabled).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("RisingEdge", (InputEdge == InputEdge.RisingEdge).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("FallingEdge", (InputEdge == InputEdge.FallingEdge).ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteEndElement();
            w.WriteEndElement();
        }

        /// <summary>
        /// Errors go to error and the return is true only when every line was written.
        /// </summary>
        public bool WriteFriendlyFormat(System.IO.StreamWriter writer, out Exception error)
        {
            // False unless all lines are written; on failure error carries the exception.
            bool isSuccess = false;
            error = null;
            try
            {
                writer.WriteLine();
                writer.WriteLine(string.Format("INPUT {0} SETTINGS ----------, -------------------", this.Number));
                writer.WriteLine();
                writer.WriteLine(string.Format("{0}, {1}", "Type", Type));
                writer.WriteLine(string.Format("{0}, {1}", "AssignedChannel", AssignedChannel));
                writer.WriteLine(string.Format("{0}, {1}", "InputEdge", this.InputEdge));
                isSuccess = true;
            }
            catch (Exception ex)
            {
                error = ex;
            }

            return isSuccess;
        }

        /// <summary>
        /// Empty input block of length 6, covering positions 0 to 5.
        /// </summary>
        internal InputSettingsNT() : base(6, null, SettingsType.Input)
        {
        }

        internal InputSettingsNT(string data)
            : this(null, data)
        {
        }

        internal InputSettingsNT(IResponse response, string data) : base(data, response, SettingsType.Input)
        {
        }

        /// <summary>
        /// Same lazy shared instance as the output Default; SetDefault makes no change to it.
        /// </summary>
        public static InputSettingsNT Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new InputSettingsNT();
                    _default.SetDefault();
                }

                return _default;
            }
        }
	}
}
