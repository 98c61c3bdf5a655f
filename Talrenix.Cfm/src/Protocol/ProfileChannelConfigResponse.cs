namespace Talrenix.Cfm.Protocol
{
    using System;
    using Talrenix.Communications;
    using Talrenix.Utilities;

    /// <summary>
    /// Common base for per-profile configuration replies, each of which parses its body into a
    /// settings object.
    /// </summary>
    public abstract class ProfileConfigResponse : TextResponse
    {
        protected ProfileConfigResponse(string data)
            : base(data)
        { }

        protected ProfileConfigResponse()
            : base()
        { }
    }
    
    /// <summary>
    /// Returns channel settings block for single profile stored in RAM by index
    /// </summary>
    /// <example>
    /// Query: <STX><ID>/F3<D0><CRC><CR>
    /// Response: <STX><ID>GF3<D1>...<D96><CRC><CR>
    /// 
    /// D0   Index of profile in ram
    /// D1   Profile name (8 ASII chars)
    /// Dxx  Channel settings blob (see 2.5.2.5)
    /// 
    /// </example>
    public class ProfileChannelConfigResponse : ProfileConfigResponse
    {
        private IChannelSettings _settings;

        /// <summary>
        /// The whole reply body is handed to ChannelSettings. The settings object is built once
        /// here, so later changes to data are not reflected.
        /// </summary>
        public ProfileChannelConfigResponse(string data) : base(data)
        {
            _settings = new ChannelSettings(this.data);
        }

        /// <summary>
        /// Used for debug mode only
        /// </summary>
        public ProfileChannelConfigResponse(IChannelSettings cs, ProtocolStyle style)
        {
            _settings = cs;
            _command = "PC";
            _stx = InstructionGenerator.ProtocolStxs[(int)style];
            _id = InstructionGenerator.ProtocolIds[(int)style];

            data = _settings.ToString();
            _suffix = "";
            int checksum = Instruction.GetChecksum(ToString());
            _suffix = ((char)checksum).ToString() + "\r";
        }

        public IChannelSettings Settings
        {
            get { return _settings; }
        }
    }

}
