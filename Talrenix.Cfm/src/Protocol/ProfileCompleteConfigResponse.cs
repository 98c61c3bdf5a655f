namespace Talrenix.Cfm.Protocol
{
    using System;
    using System.Globalization;
    using Talrenix.Communications;
    using Talrenix.Utilities;

    /// <summary>
    /// Returns complete profile configuration block for all settings to the communications port
    /// </summary>
    /// <example>
    /// Response:
    /// <STX><ID>GF8<D0><CRC><CR>
    /// 
    /// D0 Read-only constant - profile number 0x08 [1 Byte ASCII]
    /// </example>
    public class ProfileCompleteConfigResponse : TextResponse
    {
        public ProfileCompleteConfigResponse(string data) : base(data)
        {
        }

        public uint ProfileNumber
        {
            // Only the first character is read, as one hex digit.
            get { return uint.Parse(data.Substring(0, 1), NumberStyles.HexNumber); }
        }
    }
}
