/*
 * Splits a general reply into a one-hex-digit message type and the text that follows it, parsing
 * each time a property is read.
 */
using System;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for GeneralResponse.
    /// </summary>
    public class GeneralResponse : TextResponse
    {
        public GeneralResponse(string data)
            : base(data)
        {
        }

        public MessageType MessageType
        {
            get { return (MessageType)Byte.Parse(this.data.Substring(0, 1), System.Globalization.NumberStyles.HexNumber); }
        }

        public string Text
        {
            get
            {
                return this.data.Substring(1);
            }
        }
    }
}
