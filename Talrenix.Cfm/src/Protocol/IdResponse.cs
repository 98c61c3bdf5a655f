/*
 * Reads an identification reply on each property access: 16 characters of firmware text, then two
 * hex digits each of protocol version and board id, then one digit of analysis style, 21 payload
 * characters in all.
 */
using System;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for IdResponse.
    /// </summary>
    public class IdResponse : TextResponse
    {
        public IdResponse(string data)
            : base(data)
        {
        }

        public string Firmware
        {
            get { return this.data.Substring(0, 16); }
        }

        public UInt16 ProtocolVersion
        {
            get { return UInt16.Parse(this.data.Substring(16, 2), System.Globalization.NumberStyles.HexNumber); }
        }

        public BoardId BoardID
        {
            get { return (BoardId)UInt16.Parse(this.data.Substring(18, 2), System.Globalization.NumberStyles.HexNumber); }
        }

        public AnalysisStyle AnalysisStyle
        {
            get { return (AnalysisStyle)Byte.Parse(this.data.Substring(20, 1), System.Globalization.NumberStyles.HexNumber); }
        }
    }
}
