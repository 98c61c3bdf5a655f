/*
 * Holds one profile's device settings as a fixed nine-character text block and maps each supported
 * setting to a fixed slice of it. Flags are single '1' characters and numbers are upper-case hex
 * digits. Getters parse their slice on every read and setters write back through the base Set
 * helpers, so the block is the only state. Settings this device variant lacks throw
 * NotSupportedException on both read and write, and both exports read only the supported ones.
 */
namespace Talrenix.Cfm.Protocol
{
    using Talrenix.Utilities;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    public class DeviceSettingsNT : Settings, IDeviceSettings, ISettings
    {
        /// <summary>
        /// Block length used when an instance is built empty; the last slice it covers is the four
        /// LearnTimeout digits at positions 5 to 8.
        /// </summary>
        private static readonly int _dataLen = 9; //bytes

        public bool KeyToLearn
        {
            // Only the character '1' reads as true; '0' or any other character reads as false.
            get { return data[0] == '1'; }
            set
            {
                Set(value, 0);
            }
        }

        public bool StopAfterLearn
        {
            get { return data[1] == '1'; }
            set
            {
                Set(value, 1);
            }
        }

        #region NotCluded functions
        
        /// <summary>
        /// This member and the six after it throw whether read or written, so code holding this
        /// object as IDeviceSettings must not touch them; the exports below read none of them.
        /// </summary>
        public ushort LearnTolerance
        {
            get
            {
                throw new System.NotSupportedException("Wrong CFM - LearnTolerance not supported.");
            }
            set
            {
                throw new System.NotSupportedException("Wrong CFM - LearnTolerance not supported.");
            }
        }

        public ushort LearnCyclesMin
        {
            get
            {
                throw new System.NotSupportedException("Wrong CFM - LearnCyclesMin not supported.");
            }
            set
            {
                throw new System.NotSupportedException("Wrong CFM - LearnCyclesMin not supported.");
            }
        }

        public ushort LearnCyclesMax
        {
            get
            {
                throw new System.NotSupportedException("Wrong CFM - LearnCyclesMax not supported.");
            }
            set
            {
                throw new System.NotSupportedException("Wrong CFM - LearnCyclesMax not supported.");
            }
        }

        public ushort LearnGain
        {
            get
            {
                throw new System.NotSupportedException("Wrong CFM - LearnGain not supported.");
            }
            set
            {
                throw new System.NotSupportedException("Wrong CFM - LearnGain not supported.");
            }
        }
        
        public bool AtrEnabled
        {
            get
            {
                throw new System.NotSupportedException("Wrong CFM - AtrEnabled not supported.");
            }
            set
            {
                throw new System.NotSupportedException("Wrong CFM - AtrEnabled not supported.");
            }
        }

        public byte AtrSampleRate
        {
            get
            {
                throw new System.NotSupportedException("Wrong CFM - AtrSampleRate not supported.");
            }
            set
            {
                throw new System.NotSupportedException("Wrong CFM - AtrSampleRate not supported.");
            }
        }

        public byte AtrCalcRate
        {
            get
            {
                throw new System.NotSupportedException("Wrong CFM - AtrCalcRate not supported.");
            }
            set
            {
                throw new System.NotSupportedException("Wrong CFM - AtrCalcRate not supported.");
            }
        }
        #endregion

        public byte ActiveChannels
        {
            // One hex digit, so the readable range is 0 to 15; 'B' reads as 11, and a non-hex
            // character makes byte.Parse throw FormatException.
            get { return byte.Parse(data.ToString(2, 1), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 2, 1);
            }
        }

        public byte LearnTimeoutEnable
        {
            // Read as a one-digit hex number, not as a '1' flag, so values other than 0 and 1 come
            // through as they are, up to 15.
            get { return byte.Parse(data.ToString(4, 1), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 4, 1);
            }
        }

        public uint LearnTimeout
        {
            // Four hex digits at positions 5 to 8: '01F4' reads as 500 and 'FFFF' as 65535, the
            // largest value the slice can show.
            get { return uint.Parse(data.ToString(5, 4), NumberStyles.HexNumber); }
            set
            {
                Set(value.ToString("X"), 5, 4);
            }
        }

        /// <summary>
        /// Built from a snapshot string of the current block with no response attached.
        /// </summary>
        public IDeviceSettings Clone()
        {
            return new DeviceSettingsNT(data.ToString());
        }

        public DeviceSettingsNT(string data) : this(null, data)
        {
        }

        /// <summary>
        /// Passes only the nine-character length, with no text and no response.
        /// </summary>
        internal DeviceSettingsNT()
            : base(_dataLen, null, SettingsType.Device)
        {
        }

        /// <summary>
        /// Wraps text received in a response; the public string constructor reaches here with a
        /// null response.
        /// </summary>
        internal DeviceSettingsNT(IResponse response, string data)
            : base(data, response, SettingsType.Device)
        {
        }

        public override void SetDefault()
        {
        }

        /// <summary>
        /// Writes the five supported settings in a fixed order, with flags lower-cased from
        /// invariant text to 'true' or 'false'. Parse errors from the getters are not caught and
        /// reach the caller.
        /// </summary>
        public void WriteXmlElements(System.Xml.XmlWriter w)
        {
            w.WriteStartElement("DeviceSettingsNT");
            w.WriteElementString("KeyToLearn", KeyToLearn.ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("StopAfterLearn", StopAfterLearn.ToString(CultureInfo.InvariantCulture).ToLower());
            w.WriteElementString("ActiveChannels", ActiveChannels.ToString());
            w.WriteElementString("LearnTimeoutEnable", LearnTimeoutEnable.ToString());
            w.WriteElementString("LearnTimeout", LearnTimeout.ToString());
            w.WriteEndElement();
        }

        /// <summary>
        /// Writes a comma-separated section for a readable text export. Failures are reported
        /// through error, not thrown, and the return is true only when every line was written.
        /// </summary>
        public bool WriteFriendlyFormat(System.IO.StreamWriter writer, out Exception error)
        {
            // Stays false unless every write completes; an exception part way leaves earlier lines
            // in the writer. Flags here print as 'True' or 'False' from string.Format, unlike the
            // lower-case XML form.
            bool isSuccess = false;
            error = null;
            try
            {
                writer.WriteLine();
                writer.WriteLine("DEVICE SETTINGS ----------, -------------------");
                writer.WriteLine();
                writer.WriteLine(string.Format("{0}, {1}", "KeyToLearn", KeyToLearn));
                writer.WriteLine(string.Format("{0}, {1}", "StopAfterLearn", StopAfterLearn));
                writer.WriteLine(string.Format("{0}, {1}", "ActiveChannels", ActiveChannels));
                writer.WriteLine(string.Format("{0}, {1}", "LearnTimeoutEnable", LearnTimeoutEnable));
                writer.WriteLine(string.Format("{0}, {1}", "LearnTimeout", LearnTimeout));
                isSuccess = true;
            }
            catch (Exception ex)
            {
                error = ex;
            }

            return isSuccess;
        }
    }
}
