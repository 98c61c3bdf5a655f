namespace Talrenix.Cfm.Protocol
{
    using System;
    using Talrenix.Communications;
    using Talrenix.Utilities;

    /// <summary>
    /// Returns the Current calibration settings (profile #8) block to the communications port
    /// </summary>
    /// <example>
    /// Response:
    /// <STX><ID>GA5<D0>...<D124><CRC><CR>
    /// 
    /// D0 Index of profile in ram
    /// D1 Profile name (8 ASII chars)
    /// Dxx Calibration settings blob (see 2.5.2.5)
    /// </example>
    public class CalibrationSettingsResponse : TextResponse
    {
        ICalibrationSettings _settings;

        /// <summary>
        /// Settings are parsed from the body at construction. The setter can replace them, and the
        /// replacement is not written back to data.
        /// </summary>
        public CalibrationSettingsResponse(string data) : base(data)
        {
            _settings = new CalibrationSettings(this, this.data);
        }

        public ICalibrationSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
    }
}
