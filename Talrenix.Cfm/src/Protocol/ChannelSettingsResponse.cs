/*
 * Carries one channel's settings, parsed from a reply or wrapped for sending. The string
 * constructor lets TextResponse split the frame, then builds ChannelSettings for "SC" and
 * ChannelSettingsNT otherwise; the other constructor builds a serial "SC" frame from the settings'
 * text.
 */
using Talrenix.Communications;


namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for ChannelSettingsResponse.
    /// </summary>
    public class ChannelSettingsResponse : TextResponse
    {
        IChannelSettings _settings;
        public ChannelSettingsResponse(IChannelSettings cs)
        {
            _settings = cs;
            _command = "SC";
            _stx = InstructionGenerator.ProtocolStxs[(int)Protocol.ProtocolStyle.Serial];
            _id = InstructionGenerator.ProtocolIds[(int)Protocol.ProtocolStyle.Serial];
            data = _settings.ToString();
            _suffix = "";
            // With the suffix empty, base.ToString() yields the frame without checksum; the
            // checksum character and a carriage return are appended after.
            int cs2 = Instruction.GetChecksum(base.ToString());
            _suffix = ((char)cs2).ToString() + "\r";
        }

        public ChannelSettingsResponse(string data)
            : base(data)
        {
            if (base.Command == "SC")
                _settings = new ChannelSettings(this, this.data);
            else
                _settings = new ChannelSettingsNT(this, this.data);
        }

        public IChannelSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
    }
}
