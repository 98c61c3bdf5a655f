namespace Talrenix.Cfm.Protocol
{
    using System.Globalization;
    using Talrenix.Communications;
    using Talrenix.Utilities;

    /// <summary>
    /// Returns information about all profiles stored in the RAM file system
    /// </summary>
    /// <example>
    /// Query:  <STX><ID>/F7<CRC><CR>
    /// <STX><ID>GF<D0><D1><CRC><CR>
    /// D0 Numbers of profiles
    /// D1 Total Number of Channels in all Profiles
    /// </example>
    public class ProfileInfoResponse : TextResponse
    {
        public ProfileInfoResponse(string data)
            : base(data)
        { 
        }

        /// <summary>
        /// Total number of profiles in RAM
        /// </summary>
        public byte NumberOfProfiles
        {
            // The first character is a single hex digit, so at most 15 profiles can be reported.
            get { return byte.Parse(data.Substring(0, 1), NumberStyles.HexNumber); }
        }

        /// <summary>
        /// Total number of channels in RAM profiles
        /// </summary>
        public uint NumberOfChannels
        {
            // Everything after the first character is hex for the channel total. Its width is not
            // fixed, and empty text makes Parse throw.
            get { return uint.Parse(data.Substring(1), NumberStyles.HexNumber); }
        }
    }
}
