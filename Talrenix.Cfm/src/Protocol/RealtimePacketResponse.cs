/*
 * Parses a real-time data packet: the first payload character is the encoding type, the next four
 * hex digits are the samples remaining, and the rest is split into 4-digit hex samples in the
 * constructor.
 */
using System;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for RealtimePacketResponse.
    /// </summary>
    public class RealtimePacketResponse : TextResponse
    {
        public readonly UInt16[] Data;
        
        public RealtimePacketResponse(string buffer)
            : base(buffer)
        {
            string str = this.data.Substring(5);
            // A trailing group of fewer than four digits is dropped: 10 remaining characters give
            // two samples.
            Data = new UInt16[str.Length / 4];
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i] = UInt16.Parse(str.Substring(i * 4, 4), System.Globalization.NumberStyles.HexNumber);
            }
        }

        public EncodingType EncodingType
        {
            get
            {
                return (EncodingType)Byte.Parse(this.data.Substring(0, 1), System.Globalization.NumberStyles.HexNumber);
            }
        }

        public UInt32 SamplesRemaining
        {
            get { return UInt32.Parse(this.data.Substring(1, 4), System.Globalization.NumberStyles.HexNumber); }
        }
    }
}
