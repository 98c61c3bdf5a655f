namespace Talrenix.Cfm.Protocol
{
    using System;
    using Talrenix.Communications;
    using Talrenix.Utilities;
    
    /// <summary>
    /// Returns Hardware device settings block for single profile stored in RAM by index
    /// </summary>
    /// <example>
    /// Query: <STX><ID>/F4<D0><CRC><CR>
    /// Response: <STX><ID>GF4<D1>...<DN><CRC><CR>
    /// 
    /// D0 Index of profile in ram
    /// D1   Profile name (8 ASII chars)
    /// Dxx  Hardware settings blob (see 2.5.2.5)
    /// </example>
    public class ProfileHardwareConfigResponse : ProfileConfigResponse
    {
        private HardwareSettings _settings;

        /// <summary>
        /// The settings object is parsed once from the body at construction.
        /// </summary>
        public ProfileHardwareConfigResponse(string data)
            : base(data)
        {
            _settings = new HardwareSettings(this.data);
        }

        public HardwareSettings Settings
        {
            get { return _settings; }
        }
    }
}
