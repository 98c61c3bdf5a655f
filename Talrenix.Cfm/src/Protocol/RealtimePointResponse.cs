/*
 * Reads one real-time sample as the first four hex digits of the payload, parsed on each access,
 * so it spans 0x0000 to 0xFFFF.
 */
using System;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for RealtimePointResponse.
    /// </summary>
    public class RealtimePointResponse : TextResponse
    {
        public RealtimePointResponse(string data)
            : base(data)
        {
        }

        public UInt16 Point
        {
            get { return UInt16.Parse(this.data.Substring(0,4), System.Globalization.NumberStyles.HexNumber); }
        }
    }
}
