namespace Talrenix.Cfm.Protocol
{
    using System;
    using Talrenix.Communications;
    using Talrenix.Utilities;

    /// <summary>
    /// Returns device settings block for single profile stored in RAM by index
    /// </summary>
    /// <example>
    /// Query: <STX><ID>/F5<D0><CRC><CR>
    /// Response: <STX><ID>GF5<D1>...<DN><CRC><CR>
    /// 
    /// D0 Index of profile in ram
    /// D1 Profile Name  (8 ASII chars)
    /// Dxx Hardware settings blob (see 2.5.2.5)
    /// </example>
    public class ProfileDeviceConfigResponse : ProfileConfigResponse
    {
        private DeviceSettings _settings;

        public ProfileDeviceConfigResponse(string data)
            : base(data)
        {
            // Passes this response along with the body, so the settings can refer back to the
            // reply that produced them.
            _settings = new DeviceSettings(this, this.data);
        }

        public DeviceSettings Settings
        {
            get { return _settings; }
        }
    }
}
