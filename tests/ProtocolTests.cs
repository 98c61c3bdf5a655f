/*
 * Checks the CFM protocol layer against hand-built frames. Requests from InstructionGenerator are
 * compared with expected text frames. Replies, built with Frame or byte by byte, go through
 * ResponseParser.AutoParse, and the test asserts the response type and its fields. Text frames end
 * with a one-character checksum and CR, while the binary curve frame carries a length byte and a
 * byte-sum checksum. Some tests write a parsed response back with ToString or ToBytes to show that
 * the layout survives the round trip.
 */
using System.Collections.Generic;
using System.Linq;
using Talrenix.Cfm;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Xunit;

namespace ForceView.Tests
{
    public class ProtocolTests
    {
        /// <summary>STX, body, checksum ((sum of every char before it) &amp; 0x3F | 0x20), CR.</summary>
        private static string Frame(string body, char stx = '\x02')
        {
            string text = stx + body;
            // The checksum keeps only the low six bits of the sum and sets bit 5, so it is always
            // a printable character from space to '_'; for "QCFF3" the sum is 2+81+67+70+70+51 =
            // 341, 341 & 0x3F = 21, and 21 | 0x20 = 53, giving '5'.
            return text + (char)((text.Sum(c => c) & 0x3F) | 0x20) + "\r";
        }

        private static string Sent(Instruction i)
        {
            // Requests are compared as text, so the expected values can be written with Frame.
            return CommOps.GetString(i.Command);
        }

        private static IResponse Parse(string frame)
        {
            // AutoParse picks the response class from the frame bytes alone, so each test asserts
            // the type it expects.
            return ResponseParser.AutoParse(CommOps.GetBytes(frame));
        }

        [Fact]
        public void RequestsAreFramedInBothStyles()
        {
            // The ';' is this frame's checksum: 2+73+68+70+70 = 283, whose low six bits are 27,
            // and 27 | 0x20 = 59.
            Assert.Equal("\x02IDFF;\r", Sent(InstructionGenerator.ReadId(ProtocolStyle.Serial)));
            Assert.Equal(Frame("QCFF3"), Sent(InstructionGenerator.ReadChannelSettings(ProtocolStyle.Serial, CfmType.Cfm4000, 3)));
            // In network style the command letters come after an FFFF prefix in reverse order, and
            // the channel is written as two hex digits, 11 becoming "0B", where serial style
            // writes channel 3 as one digit.
            Assert.Equal(Frame("FFFFCQ0B"), Sent(InstructionGenerator.ReadChannelSettings(ProtocolStyle.Network, CfmType.Cfm2100, 11)));
            Assert.Equal(Frame("SMFF21"), Sent(InstructionGenerator.WriteMode(ProtocolStyle.Serial, 2, Mode.Learn)));
            Assert.Equal(Frame("FFFFSM20"), Sent(InstructionGenerator.WriteMode(ProtocolStyle.Network, 2, Mode.Run)));
        }

        [Fact]
        public void IdReplyGivesBoardFirmwareAndStyle()
        {
            const string payload = "2.10            2409" + "1";

            var serial = Assert.IsType<IdResponse>(Parse(Frame("IDFF" + payload)));
            // The network reply starts with 0x03 instead of STX and has a longer FF prefix, yet it
            // must parse to the same IdResponse fields.
            var network = Assert.IsType<IdResponse>(Parse(Frame("FFFFFFID" + payload, '\x03')));

            Assert.Equal("2.10            ", serial.Firmware);
            Assert.Equal(36, serial.ProtocolVersion);
            Assert.Equal(BoardId.NT_35089_09, serial.BoardID);
            Assert.Equal(AnalysisStyle.R1_R2_Peak, serial.AnalysisStyle);
            Assert.Equal(ProtocolStyle.Serial, serial.ProtocolStyle);
            Assert.Equal(BoardId.NT_35089_09, network.BoardID);
            Assert.Equal(ProtocolStyle.Network, network.ProtocolStyle);
        }

        [Fact]
        public void SettingsRepliesGiveTheLayoutOfTheirCommand()
        {
            // Serial channel settings come from the default block, so fields not set here keep
            // their default values in the parsed result.
            IChannelSettings sc = ChannelSettings.Default.Clone();
            sc.Channel = 2;
            // The NT layout is built from a 141-character string of zeros, and only the fields set
            // below carry meaning.
            var nt = new ChannelSettingsNT(new string('0', 141));
            nt.Channel = 3;
            nt.SensorRange = 1000;
            IDeviceSettings sd = DeviceSettings.Default.Clone();
            sd.ActiveChannels = 4;

            // Each reply is parsed into the settings class that belongs to its command: SC and SD
            // give the serial classes, CS and DS the NT ones.
            var scs = Assert.IsType<ChannelSettings>(Assert.IsType<ChannelSettingsResponse>(Parse(Frame("SCFF" + sc))).Settings);
            var css = Assert.IsType<ChannelSettingsNT>(Assert.IsType<ChannelSettingsResponse>(Parse(Frame("CSFF" + nt))).Settings);
            var sds = Assert.IsType<DeviceSettings>(Assert.IsType<DeviceSettingsResponse>(Parse(Frame("SDFF" + sd))).Settings);
            var dss = Assert.IsType<DeviceSettingsNT>(Assert.IsType<DeviceSettingsResponse>(Parse(Frame("DSFF" + "10201012C"))).Settings);

            Assert.Equal(2, scs.Channel);
            // Only the channel was changed, so the sensor range and alignment slope checked here
            // are the default block's values as read back.
            Assert.Equal(50000u, scs.SensorRange);
            Assert.Equal(AlignmentSlope.FallingEdge, scs.AlignmentSlope);
            Assert.Equal(3, css.Channel);
            Assert.Equal(1000u, css.SensorRange);
            Assert.Equal(4, sds.ActiveChannels);
            // A learn tolerance of 30 likewise comes from DeviceSettings.Default after the text
            // round trip.
            Assert.Equal(30, sds.LearnTolerance);
            Assert.True(dss.KeyToLearn);
            Assert.False(dss.StopAfterLearn);
            Assert.Equal(2, dss.ActiveChannels);
            Assert.Equal(300u, dss.LearnTimeout);
        }

        [Fact]
        public void ChannelSettingsBlockSurvivesParseAndWriteBack()
        {
            IChannelSettings block = ChannelSettings.Default.Clone();
            block.Channel = 4;
            block.GrossAnaEnabled = GrossAnalysis.Peak | GrossAnalysis.AreaFactor;
            block.ShutdownResetMethod = ShutdownResetMethod.Input2;
            block.TolGPeakUpper = 0xABC;
            block.HighInsulationEnabled = false;
            string frame = Frame("SCFF" + block);

            var response = Assert.IsType<ChannelSettingsResponse>(Parse(frame));

            // Comparing the text form checks every field at once, including the flag and enum
            // fields changed above.
            Assert.Equal(block.ToString(), response.Settings.ToString());
            // ToBytes must rebuild the exact frame, including prefix, checksum and CR.
            Assert.Equal(CommOps.GetBytes(frame), response.ToBytes());
            Assert.Equal(GrossAnalysis.Peak | GrossAnalysis.AreaFactor, response.Settings.GrossAnaEnabled);
            Assert.Equal(ShutdownResetMethod.Input2, response.Settings.ShutdownResetMethod);
        }

        [Fact]
        public void TextCurveWithABadSampleReadsItsHeaderAsZeros()
        {
            // The "ZZZZ" sample is not hex, and the test expects the curve's header fields to read
            // as zero when a sample fails to parse.
            var curve = Assert.IsType<TextCurveResponse>(Parse(Frame("CRFF" + new string('1', 185) + "0010ZZZZ0000")));

            Assert.Equal(0, curve.ChannelGain);
            Assert.Equal(0u, curve.CtrFailHiInsul);
        }

        [Fact]
        public void BinaryCurveFrameGivesPeakResultAndSamples()
        {
            // The 89-byte header is zero except for the channel, the big-endian peak 0x0456, a
            // result byte and a pass counter, which the assertions below read back.
            var header = new byte[89];
            header[0] = 1;
            header[1] = 0x04;
            header[2] = 0x56;
            header[8] = 0x41;
            header[12] = 0x07;
            ushort[] samples = { 0x0010, 0x0200, 0x0FFF };
            var frame = new List<byte> { 0x01, 0, 0, (byte)'C', (byte)'R', 0x01 };
            frame.AddRange(header);
            foreach (ushort s in samples)
                frame.AddRange(new[] { (byte)(s >> 8), (byte)s });
            // The length byte counts the checksum byte that is added next: 6 + 89 + 6 = 101 bytes
            // so far, so it holds 102.
            frame[2] = (byte)(frame.Count + 1);
            // The checksum is the sum of all earlier bytes, truncated to its low eight bits by the
            // byte cast.
            frame.Add((byte)frame.Sum(b => b));

            var curve = Assert.IsType<BinaryCurveResponse>(ResponseParser.AutoParse(frame.ToArray()));

            Assert.Equal("CR", curve.Command);
            Assert.Equal(1, curve.Channel);
            Assert.Equal(0x0456, curve.ActPeak);
            Assert.Equal(TestResult.GrossPeakUT | TestResult.SigmaPeakUT, curve.TestResult);
            Assert.Equal(7u, curve.CtrPass);
            Assert.Equal(samples, curve.Data);
            // A log stores the frame as ToBytes gives it, with the command swapped.
            Assert.Equal(samples, Assert.IsType<BinaryCurveResponse>(ResponseParser.AutoParse(curve.ToBytes())).Data);
        }
    }
}
