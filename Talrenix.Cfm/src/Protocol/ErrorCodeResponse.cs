/*
 * Reads an error reply: one hex digit of channel, then two hex digits of error code, both parsed
 * on each property read.
 */
using System;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for ErrorCodeResponse.
    /// </summary>
    public class ErrorCodeResponse : TextResponse
    {
        public ErrorCodeResponse(string data)
            : base(data)
        {
        }

        public byte Channel
        {
            get { return byte.Parse(this.data.Substring(0, 1), System.Globalization.NumberStyles.HexNumber); }
        }

        public ErrorCode ErrorCode
        {
            // Two digits never exceed 255, so the byte cast loses nothing.
            get { return (ErrorCode)(byte)UInt16.Parse(this.data.Substring(1, 2), System.Globalization.NumberStyles.HexNumber); }
        }
    }
}
