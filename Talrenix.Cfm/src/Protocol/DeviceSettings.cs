/*
 * Device settings stored as a 33-character text record, each property reading or writing a fixed
 * slice. Numeric fields are hex digits parsed on every read and written through Set, which
 * left-pads and drops extra high digits; flags are single '1' or '0' characters. SetDefault fills
 * most fields and then clears the modified flag, and Default builds one such instance on first use
 * and returns it on later calls.
 */
using System;
using Talrenix.Communications;
using System.Xml;
using Talrenix.Utilities;
using System.IO;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for DeviceSettings.
    /// </summary>
    public class DeviceSettings : Settings, IDeviceSettings
    {
        /// <summary>
        /// Characters in the record: the last field, LearnTimeout, covers positions 29 to 32.
        /// </summary>
        static readonly int _dataLen = 33;
        static IDeviceSettings _default;

        public UInt16 LearnTolerance
        {
            get { return UInt16.Parse(this.data.ToString(0, 2), System.Globalization.NumberStyles.HexNumber); }
            // Only two hex digits fit, so values above 255 lose their high digits: 300 is "12C",
            // stored as "2C" and read back as 44.
            set { Set(value.ToString("X"), 0, 2); }
        }

        public UInt16 LearnCyclesMin
        {
            get { return UInt16.Parse(this.data.ToString(2, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 2, 2); }
        }

        public UInt16 LearnCyclesMax
        {
            get { return UInt16.Parse(this.data.ToString(4, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 4, 2); }
        }

        public UInt16 LearnGain
        {
            get { return UInt16.Parse(this.data.ToString(6, 2), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 6, 2); }
        }

        public UInt32 TolSIdleReset
        {
            get { return UInt32.Parse(this.data.ToString(8, 4), System.Globalization.NumberStyles.HexNumber); }
            // Four hex digits hold at most 65535 even though the type is UInt32.
            set { Set(value.ToString("X"), 8, 4); }
        }

        public bool KeyToLearn
        {
            // Only '1' reads as true; any other character reads as false.
            get { return (this.data[12] == '1'); }
            set { Set(value, 12); }
        }

        public bool StopAfterLearn
        {
            get { return (this.data[13] == '1'); }
            set { Set(value, 13); }
        }

        public Byte ActiveChannels
        {
            get { return Byte.Parse(this.data.ToString(14, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 14, 1); }
        }

        public Byte HardChannels
        {
            get { return Byte.Parse(this.data.ToString(15, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 15, 1); }
        }

        public UInt32 ProportDuration
        {
            get { return UInt32.Parse(this.data.ToString(16, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 16, 4); }
        }

        public UInt32 ProportChopOff
        {
            get { return UInt32.Parse(this.data.ToString(20, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 20, 4); }
        }

        public TriggerEdge ProportEdge
        {
            get { return (TriggerEdge)Byte.Parse(this.data.ToString(24, 1), System.Globalization.NumberStyles.HexNumber); }
            // The enum's hex text is padded to its underlying type's width; Set keeps just the
            // last digit.
            set { Set(value.ToString("X"), 24, 1); }
        }

        public bool AtrEnabled
        {
            get { return (this.data[25] == '1'); }
            set { Set(value, 25); }
        }

        public Byte AtrSampleRate
        {
            get { return Byte.Parse(this.data.ToString(26, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 26, 1); }
        }

        public Byte AtrCalcRate
        {
            get { return Byte.Parse(this.data.ToString(27, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 27, 1); }
        }

        public byte LearnTimeoutEnable
        {
            get { return Byte.Parse(this.data.ToString(28, 1), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 28, 1); }
        }

        public UInt32 LearnTimeout
        {
            get { return UInt32.Parse(this.data.ToString(29, 4), System.Globalization.NumberStyles.HexNumber); }
            set { Set(value.ToString("X"), 29, 4); }
        }

        /// <summary>
        /// Copies the record text into a new instance tied to the same response; the copy starts
        /// with the modified flag cleared.
        /// </summary>
        public IDeviceSettings Clone()
        {
            return new DeviceSettings(this.Response, this.data.ToString());
        }

        public void WriteXmlElements(XmlWriter w)
        {
        }

        public bool WriteFriendlyFormat(StreamWriter writer, out Exception error)
        {
            error = null;
            return false;
        }

        /// <summary>
        /// ActiveChannels, HardChannels, LearnTimeoutEnable and LearnTimeout are not touched here
        /// and keep what the record already holds, '0' digits on a new instance.
        /// </summary>
        public override void SetDefault()
        {
            LearnTolerance = 30;
            LearnCyclesMin = 5;
            LearnCyclesMax = 16;
            LearnGain = 0;
            TolSIdleReset = 20;
            KeyToLearn = true;
            StopAfterLearn = false;
            ProportDuration = 50;
            ProportChopOff = 25;
            ProportEdge = TriggerEdge.RisingEdge;
            AtrEnabled = false;
            AtrSampleRate = 1;
            AtrCalcRate = 3;
            // Clears the flag raised by the setters above, so fresh defaults do not count as a
            // change.
            ResetModified();
        }

        /// <summary>
        /// Starts from an all-'0' record of the fixed length with no response attached.
        /// </summary>
        internal DeviceSettings()
            : base(_dataLen, null, SettingsType.Device)
        {
        }

        internal DeviceSettings(string data)
            : this(null, data)
        {
        }

        /// <summary>
        /// Takes the record text as given; its length is not checked, so a short record makes later
        /// property reads throw.
        /// </summary>
        internal DeviceSettings(IResponse response, string data)
            : base(data, response, SettingsType.Device)
        {
        }

        /// <summary>
        /// Each call after the first returns the same instance built here.
        /// </summary>
        public static IDeviceSettings Default
        {
            get
            {
                if (_default == null)
                {
                    DeviceSettings ds = new DeviceSettings();
                    ds.SetDefault();
                    _default = ds;
                }

                return _default;
            }
        }
    }
}
