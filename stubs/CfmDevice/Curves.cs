// Stand-in for a force-monitor device (the CFM hardware): the force model of a press stroke, the
// judging of a stroke against the learned curve and the binary curve frames.
using System;
using System.Linq;

namespace CfmDevice
{
    public static class Curves
    {
        public const int Samples = 256;
        // TestResult flags of the curve header: gross peak, H region and V region, upper/lower.
        const int PeakUT = 0x01, PeakLT = 0x02, HRegionUT = 0x04, HRegionLT = 0x08, VRegionUT = 0x10, VRegionLT = 0x20;

        /// <summary>A smooth pulse, sin² over 0..1 and zero outside.</summary>
        static double Shape(double x)
        {
            return x <= 0 || x >= 1 ? 0 : Math.Pow(Math.Sin(Math.PI * x), 2);
        }

        /// <summary>The peak of one stroke: the level's share of the ADC full scale, 4 % standard deviation.</summary>
        static double Peak(Random r, int fullScale, double level)
        {
            double gauss = Math.Sqrt(-2 * Math.Log(1 - r.NextDouble())) * Math.Cos(2 * Math.PI * r.NextDouble());
            return level * fullScale * (1 + 0.04 * gauss);
        }

        /// <summary>A raw ADC sample: the force plus 0.3 % of full scale noise, kept in range.</summary>
        static ushort Sample(Random r, double force, int fullScale)
        {
            double v = force + fullScale * 0.003 * (2 * r.NextDouble() - 1);
            return (ushort)Math.Max(0, Math.Min(fullScale, Math.Round(v)));
        }

        /// <summary>One stroke: the pulse fills the middle 60 % of the curve.</summary>
        public static ushort[] Press(Random r, int fullScale, double level)
        {
            double peak = Peak(r, fullScale, level);
            var s = new ushort[Samples];
            for (int i = 0; i < Samples; i++)
                s[i] = Sample(r, peak * Shape((i - 0.2 * Samples) / (0.6 * Samples)), fullScale);
            return s;
        }

        /// <summary>The continuous signal of the press: a stroke of half the interval every interval.</summary>
        public static ushort[] Realtime(Random r, int total, long periodUs, int intervalMs, int fullScale)
        {
            var s = new ushort[total];
            int cycle = -1;
            double peak = 0;
            for (int i = 0; i < total; i++)
            {
                double ms = i * periodUs / 1000.0;
                int k = (int)(ms / intervalMs);
                if (k != cycle)
                {
                    cycle = k;
                    peak = Peak(r, fullScale, 0.6);
                }
                s[i] = Sample(r, peak * Shape((ms - k * (double)intervalMs) / (intervalMs / 2.0)), fullScale);
            }
            return s;
        }

        /// <summary>
        /// The values of a curve measured against the learned curve: peaks in engineering units
        /// (raw × SensorRange / ADC full scale), gross peak limits from TolGPeakLower/Upper (per
        /// mille of the target), the H region as the band AreaLimitLower..Upper % of the target
        /// height, the V region as the samples where the learned curve rises from AFactLimit1 to
        /// AFactLimit2 %, and the area deviations from the learned curve in per mille.
        /// </summary>
        class Measure
        {
            public int Peak, TargRaw, TargConv, PeakLo, PeakHi, HLo, HHi, V1, V2, AreaDev, AFactDev, AlignHeight;

            public Measure(Channel c, ushort[] s, ushort[] learned)
            {
                double scale = (double)c.Get("SensorRange") / Math.Max(1, c.Get("AdcFullScaleValueRaw"));
                Peak = (int)Math.Round((s.Length > 0 ? s.Max() : 0) * scale);
                if (learned == null || learned.Length == 0)
                    return;
                TargRaw = learned.Max();
                TargConv = (int)Math.Round(TargRaw * scale);
                PeakLo = TargConv - TargConv * c.Get("TolGPeakLower") / 1000;
                PeakHi = TargConv + TargConv * c.Get("TolGPeakUpper") / 1000;
                HLo = TargRaw * c.Get("AreaLimitLower") / 100;
                HHi = TargRaw * c.Get("AreaLimitUpper") / 100;
                V1 = Rise(learned, TargRaw * c.Get("AFactLimit1") / 100, 0);
                V2 = Rise(learned, TargRaw * c.Get("AFactLimit2") / 100, V1);
                AreaDev = Deviation(HArea(s), HArea(learned));
                AFactDev = Deviation(VArea(s), VArea(learned));
                AlignHeight = TargRaw * c.Get("AlignmentHeight") / 100;
            }

            static int Rise(ushort[] s, int level, int from)
            {
                for (int i = from; i < s.Length; i++)
                    if (s[i] >= level)
                        return i;
                return from;
            }

            long HArea(ushort[] s)
            {
                return s.Sum(v => (long)Math.Max(0, Math.Min(v, HHi) - HLo));
            }

            long VArea(ushort[] s)
            {
                return s.Skip(V1).Take(V2 - V1 + 1).Sum(v => (long)v);
            }

            static int Deviation(long actual, long target)
            {
                return target > 0 ? (int)Math.Round((actual - target) * 1000.0 / target) : 0;
            }
        }

        /// <summary>TestResult of a stroke for the gross analyses enabled (Peak 1, Area 2, AreaFactor 4).</summary>
        public static int Judge(Channel c, ushort[] s, ushort[] learned)
        {
            var m = new Measure(c, s, learned);
            int gross = c.Get("GrossAnaEnabled"), result = 0;
            if ((gross & 1) != 0)
                result |= m.Peak > m.PeakHi ? PeakUT : m.Peak < m.PeakLo ? PeakLT : 0;
            if ((gross & 2) != 0)
                result |= m.AreaDev > c.Get("TolGAreaUpper") ? HRegionUT : -m.AreaDev > c.Get("TolGAreaLower") ? HRegionLT : 0;
            if ((gross & 4) != 0)
                result |= m.AFactDev > c.Get("TolGAFactUpper") ? VRegionUT : -m.AFactDev > c.Get("TolGAFactLower") ? VRegionLT : 0;
            return result;
        }

        /// <summary>
        /// A binary curve frame: 0x01, total length (big-endian), 'C', 'R' or 'L', device id, the
        /// 89-byte header, the samples (big-endian) and the low byte of the sum of all bytes before.
        /// </summary>
        public static byte[] Frame(Channel c, char kind, ushort[] s, int result, ushort[] learned, int gain)
        {
            var m = new Measure(c, s, learned);
            int length = 6 + 89 + 2 * s.Length + 1;
            var f = new byte[length];
            f[0] = 0x01;
            Put16(f, 1, length);
            f[3] = (byte)'C';
            f[4] = (byte)kind;
            f[5] = 0xFF;
            f[6] = (byte)c.Number;
            Put16(f, 6 + 1, m.Peak);
            Put16(f, 6 + 3, m.AreaDev);
            Put16(f, 6 + 5, m.AFactDev);
            Put16(f, 6 + 7, result);
            Put32(f, 6 + 9, c.Pass);
            Put32(f, 6 + 17, c.FailGross);
            Put16(f, 6 + 21, c.Get("TrigDurationTime"));
            Put16(f, 6 + 23, m.TargRaw);
            Put16(f, 6 + 25, m.TargConv);
            Put16(f, 6 + 27, m.PeakLo);
            Put16(f, 6 + 29, m.PeakHi);
            Put16(f, 6 + 31, c.Get("TolGAreaLower"));
            Put16(f, 6 + 33, c.Get("TolGAreaUpper"));
            Put16(f, 6 + 35, c.Get("TolGAFactLower"));
            Put16(f, 6 + 37, c.Get("TolGAFactUpper"));
            Put16(f, 6 + 51, m.V1);
            Put16(f, 6 + 53, m.V2);
            Put16(f, 6 + 55, m.HLo);
            Put16(f, 6 + 57, m.HHi);
            Put16(f, 6 + 61, m.AlignHeight);
            Put16(f, 6 + 69, -m.AreaDev);
            Put16(f, 6 + 71, -m.AFactDev);
            Put16(f, 6 + 75, m.V1 + 1);
            Put16(f, 6 + 77, m.V2 + 1);
            Put16(f, 6 + 83, gain);
            for (int i = 0; i < s.Length; i++)
                Put16(f, 6 + 89 + 2 * i, s[i]);
            int sum = 0;
            for (int i = 0; i < length - 1; i++)
                sum += f[i];
            f[length - 1] = (byte)sum;
            return f;
        }

        /// <summary>A big-endian 16-bit field; values outside 0..65535 are clamped (deviations below 0 give 0).</summary>
        static void Put16(byte[] f, int offset, long value)
        {
            value = Math.Max(0, Math.Min(0xFFFF, value));
            f[offset] = (byte)(value >> 8);
            f[offset + 1] = (byte)value;
        }

        static void Put32(byte[] f, int offset, uint value)
        {
            Put16(f, offset, value >> 16);
            Put16(f, offset + 2, value & 0xFFFF);
        }
    }
}
