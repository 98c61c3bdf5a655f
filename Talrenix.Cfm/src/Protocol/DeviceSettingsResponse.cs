/*
 * Holds device settings for a text response, either given directly or parsed from the response
 * data after the base constructor has run.
 */
namespace Talrenix.Cfm.Protocol
{
    public class DeviceSettingsResponse : TextResponse
    {
        private IDeviceSettings _settings;

        public DeviceSettingsResponse(IDeviceSettings ds)
        {
            _settings = ds;
        }

        public DeviceSettingsResponse(string data)
            : base(data)
        {
            // Any command other than SD is parsed as DeviceSettingsNT.
            if (Command == "SD")
            {
                _settings = new DeviceSettings(this, this.data);
            }
            else
            {
                _settings = new DeviceSettingsNT(this, this.data);
            }
        }

        public IDeviceSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
    }
}
