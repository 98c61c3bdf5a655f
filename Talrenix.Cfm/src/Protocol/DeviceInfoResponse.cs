/*
 * Wraps a device-info reply, handing this response and its payload to DeviceInfoSettings in the
 * constructor and exposing the result as IDeviceInfo.
 */
using Talrenix.Utilities;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for DeviceInfoResponse.
    /// </summary>
    public class DeviceInfoResponse : TextResponse
    {
        DeviceInfoSettings _info;
        public DeviceInfoResponse(string data)
            : base(data)
        {
            _info = new DeviceInfoSettings(this, this.data);
        }

        public IDeviceInfo DeviceInfo
        {
            get { return _info; }
        }
    }
}
