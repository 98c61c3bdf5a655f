/*
 * Holds a text frame split into start character, id, two-character command, payload and a
 * two-character suffix of checksum and terminator. For start character 0x03 a six-character id
 * precedes the command; otherwise the command follows the start character and a two-character id
 * comes after it. ToString reassembles the parts in the same order, and subclasses read their
 * fields from the payload by position.
 */
using System.Text;
using Talrenix.Communications;


namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for TextResponse.
    /// </summary>
    public class TextResponse : IResponse
    {
        protected string data;
        protected char _stx;
        protected string _id;
        protected string _command;
        protected string _suffix;
        protected string _comment;
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        protected TextResponse(string data)
        {
            // A frame of five characters or fewer leaves every field unset; one shorter than the
            // payload start plus two characters makes the payload Substring throw.
            if (data.Length > 5)
            {
                _stx = data[0];
                int cmdPos = 5;
                if (_stx == 0x03)
                {
                    cmdPos = 9;
                    _id = data.Substring(1, 6);
                    _command = data.Substring(7, 2);
                }
                else
                {
                    _command = data.Substring(1, 2);
                    _id = data.Substring(3, 2);
                }
                _suffix = data.Substring(data.Length - 2);
                // For start byte 0x02, command ID, id 01, payload ABC, then checksum and CR, the
                // payload is everything from character 5 up to the last two: ABC.
                this.data = data.Substring(cmdPos, data.Length - (cmdPos + 2));
            }
        }

        internal TextResponse()
        {
        }

        public override string ToString()
        {
            if(_stx == 0x03)
                return _stx.ToString() + _id + _command + data + _suffix;
            else
                return _stx.ToString() + _command + _id + data + _suffix;
        }

        public byte[] ToBytes()
        {
            return CommOps.GetBytes(this.ToString());
        }

        public char STX
        {
            get { return _stx; }
        }

        public char ETX
        {
            get { return _suffix[1]; }
        }

        public char Checksum
        {
            get { return _suffix[0]; }
        }

        public string MessageData
        {
            get { return this.data; }
        }

        public string Command
        {
            get { return _command; }
        }

        public int DeviceId
        {
            get { return int.Parse(_id, System.Globalization.NumberStyles.HexNumber); }
        }

        public ProtocolStyle ProtocolStyle
        {
            get
            {
                // Any start character other than the serial one is reported as Network.
                if (_stx == InstructionGenerator.ProtocolStxs[(byte)Protocol.ProtocolStyle.Serial])
                    return Protocol.ProtocolStyle.Serial;
                else
                    return Protocol.ProtocolStyle.Network;
            }
        }
    }
}
