/*
 * Reads a real-time status payload by fixed positions on each property access: one hex digit each
 * for channel and gain, then four digits of sample time, eight of sampling period, four of trigger
 * level and four of ADC_FSV, 22 characters in all.
 */
using System;

namespace Talrenix.Cfm.Protocol
{
    /// <summary>
    /// Summary description for RealtimeInfoResponse.
    /// </summary>
    public class RealtimeInfoResponse : TextResponse
    {
        public RealtimeInfoResponse(string data)
            : base(data)
        {
        }

        public byte Channel
        {
            get { return byte.Parse(this.data.Substring(0, 1), System.Globalization.NumberStyles.HexNumber); }
        }

        public byte GainLevel
        {
            get { return byte.Parse(this.data.Substring(1, 1), System.Globalization.NumberStyles.HexNumber); }
        }

        public UInt32 SampleTime
        {
            get { return UInt32.Parse(this.data.Substring(2, 4), System.Globalization.NumberStyles.HexNumber); }
        }

        public UInt64 SamplingPeriod
        {
            // Eight hex digits cap the value at 0xFFFFFFFF even though the type is 64-bit.
            get { return UInt64.Parse(this.data.Substring(6, 8), System.Globalization.NumberStyles.HexNumber); }
        }

        public UInt32 TriggerLevel
        {
            get { return UInt32.Parse(this.data.Substring(14, 4), System.Globalization.NumberStyles.HexNumber); }
        }

        public UInt32 ADC_FSV
        {
            get { return UInt32.Parse(this.data.Substring(18, 4), System.Globalization.NumberStyles.HexNumber); }
        }
    }
}
