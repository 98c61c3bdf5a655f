/*
 * Exposes a read-only device identity record. Each property slices the response text at a fixed
 * offset, parsing the numeric fields as hex and returning the text fields as they stand. There are
 * no setters and no defaults, and ToString returns the whole record unchanged.
 */
using Talrenix.Communications;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Protocol
{
    public class DeviceInfoSettings : Settings, IDeviceInfo
    {
        public char ProductType
        {
            get { return data[0]; }
        }
        public int MonitorType
        {
            get { return int.Parse(data.ToString(1, 2), System.Globalization.NumberStyles.HexNumber); }
        }
        public int ActiveChannels
        {
            get { return int.Parse(data.ToString(3, 1), System.Globalization.NumberStyles.HexNumber); }
        }
        public string FirmwareVersion
        {
            // The eight characters at 4-11 are returned as text, not parsed.
            get { return data.ToString(4, 8); }
        }
        public int ProtocolVersion
        {
            get { return int.Parse(data.ToString(12, 2), System.Globalization.NumberStyles.HexNumber); }
        }
        public string SerialNumber
        {
            get { return data.ToString(14, 14); }
        }
        public string MacAddress
        {
            get { return data.ToString(28, 12); }
        }

        /// <summary>
        /// Passes -1 cast to SettingsType instead of a named member.
        /// </summary>
        public DeviceInfoSettings(IResponse response, string data)
            : base(data, response, (SettingsType)(-1))
        {
        }

        /// <summary>
        /// Left empty: there are no writable fields to reset.
        /// </summary>
        public override void SetDefault()
        {
        }

        public override string ToString()
        {
            return data.ToString();
        }
    }
}
