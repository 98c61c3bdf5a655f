using Talrenix.Communications;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for ModeResponse.
    /// </summary>
    public class ModeResponse : TextResponse
    {
        public ModeResponse(string data)
            : base(data)
        {
        }

        public ModeResponse(byte channel, Mode mode)
        {
            _command = "SM";
            _stx = InstructionGenerator.ProtocolStxs[(int)Protocol.ProtocolStyle.Serial];
            _id = InstructionGenerator.ProtocolIds[(int)Protocol.ProtocolStyle.Serial];
            // Each value is written and read back as one hex digit, so a round trip
            // holds for values up to 15.
            data = string.Format("{0:X}{1:X}", channel, (byte)mode);
            _suffix = "";
            int cs = Instruction.GetChecksum(base.ToString());
            // Checksum character, then a carriage return as terminator.
            _suffix = ((char)cs).ToString() + "\r";
        }

        public byte Channel
        {
            get { return byte.Parse(this.data.Substring(0, 1), System.Globalization.NumberStyles.HexNumber); }
        }

        public Talrenix.Cfm.Protocol.Mode Mode
        {
            get { return (Talrenix.Cfm.Protocol.Mode)byte.Parse(this.data.Substring(1, 1), System.Globalization.NumberStyles.HexNumber); }
        }

    }
}
