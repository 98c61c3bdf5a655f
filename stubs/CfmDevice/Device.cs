// Stand-in for a force-monitor device (the CFM hardware): the state it keeps (settings, modes,
// counters, calibration, I/O, profile table, realtime capture) and the reply to every request,
// computed from that state and the request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace CfmDevice
{
    /// <summary>Named fixed-width hex fields of the settings records, as offset and width.</summary>
    public static class Fields
    {
        static Dictionary<string, int[]> Table(params object[] f)
        {
            var t = new Dictionary<string, int[]>();
            for (int i = 0; i < f.Length; i += 3)
                t[(string)f[i]] = new[] { (int)f[i + 1], (int)f[i + 2] };
            return t;
        }

        // SC: ChannelSettings (170), Cfm2000/4000.
        public static readonly Dictionary<string, int[]> Sc = Table(
            "Channel", 0, 1, "Status", 1, 1, "Enabled", 3, 1, "SensorRange", 5, 4, "TrigPreTrigTime", 10, 4,
            "TrigDurationTime", 14, 4, "TrigIntStartLevel", 19, 2, "TrigIntFilter", 21, 4, "GrossAnaEnabled", 26, 1,
            "PeakSampsToAvg", 27, 2, "AreaLimitUpper", 29, 2, "AreaLimitLower", 31, 2, "AFactLimit1", 34, 2,
            "AFactLimit2", 36, 2, "AlignmentHeight", 39, 2, "AlignmentSlope", 41, 1, "TolGPeakLower", 43, 4,
            "TolGPeakUpper", 47, 4, "TolGAreaLower", 51, 4, "TolGAreaUpper", 55, 4, "TolGAFactLower", 59, 4,
            "TolGAFactUpper", 63, 4, "TolGPeakMin", 67, 4, "TolGPeakMax", 71, 4, "TolSSigmaLimit", 75, 4,
            "TolSIdleReset", 79, 4, "TolSigMinPeak", 84, 4, "TolSigMinArea", 88, 4, "TolSigMinAFact", 92, 4,
            "ConsFailGross", 96, 1, "ConsFailSigma", 97, 1, "MaxProcDev", 98, 4, "AdcFullScaleValueRaw", 108, 4,
            "HrEnvBandUpper", 120, 4, "HrEnvBandLower", 124, 4, "VrEnvBandUpper", 128, 4, "VrEnvBandLower", 132, 4,
            "EncStartPoint", 136, 4, "EncEndPoint", 140, 4, "EncStopPoint", 144, 4, "EncTotalCycle", 148, 4,
            "HighInsulationEnabled", 152, 1, "HighInsulationSensitivity", 153, 2, "BasicModeSensitivity", 155, 2,
            "ConsPassSigma", 167, 1);

        // CS: ChannelSettingsNT (141), Cfm2100; the learn parameters are per channel here.
        public static readonly Dictionary<string, int[]> Cs = Table(
            "Channel", 0, 2, "Status", 2, 1, "Enabled", 3, 1, "SensorRange", 5, 4, "TrigPreTrigTime", 9, 4,
            "TrigDurationTime", 13, 4, "TrigIntStartLevel", 17, 2, "TrigIntFilter", 19, 4, "GrossAnaEnabled", 23, 1,
            "PeakSampsToAvg", 24, 2, "AreaLimitUpper", 26, 2, "AreaLimitLower", 28, 2, "AFactLimit1", 30, 2,
            "AFactLimit2", 32, 2, "AlignmentHeight", 34, 2, "AlignmentSlope", 36, 1, "TolGPeakLower", 37, 4,
            "TolGPeakUpper", 41, 4, "TolGAreaLower", 45, 4, "TolGAreaUpper", 49, 4, "TolGAFactLower", 53, 4,
            "TolGAFactUpper", 57, 4, "TolGPeakMin", 61, 4, "TolGPeakMax", 65, 4, "TolSSigmaLimit", 69, 4,
            "TolSIdleReset", 73, 4, "TolSigMinPeak", 78, 4, "TolSigMinArea", 82, 4, "TolSigMinAFact", 86, 4,
            "ConsFailGross", 90, 1, "ConsFailSigma", 91, 1, "MaxProcDev", 92, 4, "AdcFullScaleValueRaw", 102, 4,
            "TrigExtTimeout", 106, 4, "AtrCalcRate", 115, 2, "LearnTolerance", 117, 2, "LearnCyclesMin", 119, 2,
            "LearnCyclesMax", 121, 2, "LearnGain", 123, 2, "HighInsulationEnabled", 125, 1,
            "HighInsulationSensitivity", 126, 2, "ConsPassSigma", 138, 1);

        // SD: DeviceSettings (33); DS: DeviceSettingsNT (9); SH: HardwareSettings (60).
        public static readonly Dictionary<string, int[]> Sd = Table(
            "LearnTolerance", 0, 2, "LearnCyclesMin", 2, 2, "LearnCyclesMax", 4, 2, "LearnGain", 6, 2,
            "TolSIdleReset", 8, 4, "KeyToLearn", 12, 1, "ActiveChannels", 14, 1, "HardChannels", 15, 1,
            "ProportDuration", 16, 4, "ProportChopOff", 20, 4, "ProportEdge", 24, 1, "AtrSampleRate", 26, 1,
            "AtrCalcRate", 27, 1);
        public static readonly Dictionary<string, int[]> Ds = Table("KeyToLearn", 0, 1, "ActiveChannels", 2, 1);
        public static readonly Dictionary<string, int[]> Sh = Table(
            "Channel", 0, 1, "OKRelayAssignment", 1, 1, "SDRelayAssignment", 3, 1, "SDRelayState", 4, 1,
            "OKDuration", 11, 4, "ShutdownResetMethod", 15, 2, "ChopRelayDuration", 22, 4,
            "ChopStation", 26, 1, "ShutdownTimerDuration", 44, 4, "AuxRelayState", 50, 1, "AuxRelayDuration", 55, 4);

        // Values of ChannelSettings.SetDefault (enums by declaration order: FallingEdge = 1), the
        // learn values and recalculation rate of DeviceSettings.SetDefault for the NT layout, and gross
        // peak analysis on; the sensor range (250 to 25000) and external timeout (50 to 5000) are ones
        // that the configuration pages accept.
        public static readonly (string, int)[] ChannelDefaults =
        {
            ("Enabled", 1), ("SensorRange", 20000), ("TrigPreTrigTime", 10), ("TrigDurationTime", 80),
            ("TrigIntStartLevel", 8), ("TrigIntFilter", 15), ("GrossAnaEnabled", 1), ("PeakSampsToAvg", 10),
            ("AreaLimitUpper", 85), ("AreaLimitLower", 25), ("AFactLimit1", 30), ("AFactLimit2", 75),
            ("AlignmentHeight", 75), ("AlignmentSlope", 1), ("TolGPeakLower", 60), ("TolGPeakUpper", 60),
            ("TolGAreaLower", 180), ("TolGAreaUpper", 180), ("TolGAFactLower", 200), ("TolGAFactUpper", 200),
            ("TolGPeakMin", 2), ("TolGPeakMax", 1000), ("TolSSigmaLimit", 30), ("TolSIdleReset", 20),
            ("TolSigMinPeak", 20), ("TolSigMinArea", 60), ("TolSigMinAFact", 60), ("ConsFailGross", 1),
            ("ConsFailSigma", 2), ("ConsPassSigma", 2), ("MaxProcDev", 100), ("AdcFullScaleValueRaw", 3682),
            ("HrEnvBandUpper", 10), ("HrEnvBandLower", 10), ("VrEnvBandUpper", 10), ("VrEnvBandLower", 10),
            ("EncStartPoint", 20000), ("EncEndPoint", 20000), ("EncStopPoint", 20000), ("EncTotalCycle", 20000),
            ("HighInsulationEnabled", 1), ("HighInsulationSensitivity", 2), ("BasicModeSensitivity", 10),
            ("LearnTolerance", 30), ("LearnCyclesMin", 5), ("LearnCyclesMax", 16), ("LearnGain", 0),
            ("TrigExtTimeout", 250), ("AtrCalcRate", 3),
        };

        // DeviceSettings.SetDefault (ProportEdge RisingEdge = 1).
        public static readonly (string, int)[] DeviceDefaults =
        {
            ("LearnTolerance", 30), ("LearnCyclesMin", 5), ("LearnCyclesMax", 16), ("LearnGain", 0),
            ("TolSIdleReset", 20), ("KeyToLearn", 1), ("ProportDuration", 50), ("ProportChopOff", 25),
            ("ProportEdge", 1), ("AtrSampleRate", 1), ("AtrCalcRate", 3),
        };

        // HardwareSettings.SetDefault (SDRelayState NC = 1, ShutdownResetMethod Timer = 3), and chop
        // station 1, the first that the machine interface page lists.
        public static readonly (string, int)[] HardwareDefaults =
        {
            ("SDRelayAssignment", 1), ("SDRelayState", 1), ("OKDuration", 250), ("ShutdownResetMethod", 3),
            ("ShutdownTimerDuration", 250), ("ChopRelayDuration", 250), ("AuxRelayDuration", 250), ("ChopStation", 1),
        };

        public static StringBuilder Make(int length, Dictionary<string, int[]> layout, IEnumerable<(string, int)> values)
        {
            var sb = new StringBuilder(new string('0', length));
            foreach (var (name, value) in values)
                if (layout.ContainsKey(name))
                    Put(sb, layout, name, value);
            return sb;
        }

        public static int Get(StringBuilder sb, Dictionary<string, int[]> layout, string name)
        {
            var f = layout[name];
            return Convert.ToInt32(sb.ToString(f[0], f[1]), 16);
        }

        public static void Put(StringBuilder sb, Dictionary<string, int[]> layout, string name, int value)
        {
            var f = layout[name];
            sb.Remove(f[0], f[1]).Insert(f[0], Hex(value, f[1]));
        }

        /// <summary>Upper-case hex, left-padded with '0' and cut to the last width digits.</summary>
        public static string Hex(long value, int width)
        {
            string s = value.ToString("X").PadLeft(width, '0');
            return s.Substring(s.Length - width);
        }
    }

    public class Channel
    {
        public const int Run = 0, Learn = 1, NoLearn = 2;
        readonly Dictionary<string, int[]> _layout;

        public Channel(int number, bool nt)
        {
            Number = number;
            _layout = nt ? Fields.Cs : Fields.Sc;
            Random = new Random(number);
            Reset();
        }

        public int Number { get; }
        public Random Random { get; }
        public StringBuilder Settings { get; set; }
        public StringBuilder Hardware { get; set; }
        public int Mode, Validation, Slope, Intercept, LearnCount, LastResult, Strokes;
        public uint Pass, FailGross;
        public bool Learned, Pressing;
        public double LearnPeak;
        public double[] LearnSum;
        public ushort[] RunData = new ushort[0], LearnData = new ushort[0];

        public int Get(string name)
        {
            return Fields.Get(Settings, _layout, name);
        }

        public bool Enabled
        {
            get { return Settings[3] != '0'; }
        }

        /// <summary>The settings record as the device reports it: its mode in the status field.</summary>
        public string SettingsText()
        {
            var sb = new StringBuilder(Settings.ToString());
            Fields.Put(sb, _layout, "Status", Mode);
            return sb.ToString();
        }

        public void Reset()
        {
            Settings = Fields.Make(_layout == Fields.Cs ? 141 : 170, _layout, Fields.ChannelDefaults);
            Fields.Put(Settings, _layout, "Channel", Number);
            Hardware = Fields.Make(60, Fields.Sh, Fields.HardwareDefaults);
            Fields.Put(Hardware, Fields.Sh, "Channel", Number);
            if (Number <= 3)
                Fields.Put(Hardware, Fields.Sh, "OKRelayAssignment", Number * 2);
            Mode = Run;
            Learned = false;
            Pass = FailGross = 0;
            LastResult = 0;
            RunData = new ushort[0];
            LearnData = new ushort[0];
        }
    }

    /// <summary>A realtime capture of one channel: started by RS, sent in RD packets acknowledged by RA.</summary>
    class Capture
    {
        public Link Link;
        public int Channel, Sent;
        public bool Started;
        public ushort[] Signal;
        public string Packet;
    }

    public class Device
    {
        const int InputCount = 4, OutputCount = 6, PacketSamples = 250, ProfileSlots = 15;
        readonly object _sync = new object();
        readonly List<Link> _links = new List<Link>();
        readonly List<Channel> _channels = new List<Channel>();
        readonly SortedDictionary<int, string[]> _profiles = new SortedDictionary<int, string[]>();
        readonly string[] _inputs = new string[InputCount], _outputs = new string[OutputCount];
        readonly int _model, _interval, _sweep;
        readonly bool _nt, _region;
        StringBuilder _device;
        string _serial, _mac = "000000000000";
        Capture _capture;

        public Device(int model, int channels, int interval, int sweep, bool region)
        {
            _model = model;
            _nt = model == 2100;
            _region = region;
            _interval = interval;
            _sweep = sweep;
            _serial = "CFM" + model + "-" + channels;
            ResetDevice(channels);
            for (int n = 1; n <= InputCount; n++)
                _inputs[n - 1] = Fields.Hex(n, 1) + "00000";
            for (int n = 1; n <= OutputCount; n++)
                _outputs[n - 1] = Fields.Hex(n, 1) + new string('0', 16);
            // The profile table has a slot per hex digit of its index, each a name and SC settings.
            for (int n = 1; n <= ProfileSlots; n++)
                _profiles[n] = new[] { "Profile " + n, Fields.Make(170, Fields.Sc, Fields.ChannelDefaults).ToString().Substring(1) };
        }

        string Firmware
        {
            get { return _nt ? "2.10 CFM STANDIN" : "4.00 CFM STANDIN"; }
        }

        Dictionary<string, int[]> DeviceLayout
        {
            get { return _nt ? Fields.Ds : Fields.Sd; }
        }

        void ResetDevice(int channels)
        {
            _device = Fields.Make(_nt ? 9 : 33, DeviceLayout, Fields.DeviceDefaults.Concat(new[] { ("ActiveChannels", channels), ("HardChannels", channels) }));
            Resize(channels);
        }

        void Resize(int count)
        {
            while (_channels.Count > count)
                _channels.RemoveAt(_channels.Count - 1);
            while (_channels.Count < count)
                _channels.Add(new Channel(_channels.Count + 1, _nt));
        }

        /// <summary>Learn parameters: per channel on the 2100, device-wide (SD) otherwise.</summary>
        int LearnValue(Channel c, string name)
        {
            return _nt ? c.Get(name) : Fields.Get(_device, Fields.Sd, name);
        }

        public void Attach(Link link)
        {
            lock (_sync)
                _links.Add(link);
        }

        public void Detach(Link link)
        {
            lock (_sync)
            {
                _links.Remove(link);
                if (_capture != null && _capture.Link == link)
                    _capture = null;
            }
        }

        void Push(byte[] frame)
        {
            foreach (var link in _links.Where(l => l.Active))
                link.Send(frame);
        }

        void PushText(string command, string data)
        {
            foreach (var link in _links.Where(l => l.Active))
                link.Text(command, data);
        }

        Channel Chan(string hex)
        {
            int n = Convert.ToInt32(hex, 16);
            if (n < 1 || n > _channels.Count)
                throw new ArgumentOutOfRangeException(nameof(hex));
            return _channels[n - 1];
        }

        static void Error(Link link, int channel, int code)
        {
            link.Text("EC", Fields.Hex(channel, 1) + Fields.Hex(code, 2));
        }

        byte[] RunFrame(Channel c)
        {
            return Curves.Frame(c, 'R', c.RunData, c.LastResult, c.Learned ? c.LearnData : null, Gain(c));
        }

        byte[] LearnFrame(Channel c)
        {
            return Curves.Frame(c, 'L', c.LearnData, 0, c.LearnData, Gain(c));
        }

        int Gain(Channel c)
        {
            return LearnValue(c, "LearnGain");
        }

        public void Handle(Link link, string cmd, string data)
        {
            lock (_sync)
            {
                try
                {
                    Dispatch(link, cmd, data);
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0} {1}: {2}", cmd, data, e.Message);
                    Error(link, 0, 1);
                }
            }
        }

        void Dispatch(Link link, string cmd, string data)
        {
            Channel c;
            switch (cmd)
            {
                case "ID":
                    link.Text("ID", Firmware + "24" + (_nt ? "01" : "00") + (_region ? "1" : "0"));
                    break;
                case "QD":
                case "DQ":
                    link.Text(_nt ? "DS" : "SD", _device.ToString());
                    break;
                case "SD":
                case "DS":
                    if (data.Length != _device.Length)
                        throw new ArgumentException(cmd);
                    int active = Fields.Get(new StringBuilder(data), DeviceLayout, "ActiveChannels");
                    if (active < 1)
                        throw new ArgumentException(cmd);
                    _device = new StringBuilder(data);
                    Resize(active);
                    Error(link, 0, 0);
                    break;
                case "QC":
                case "CQ":
                    link.Text(_nt ? "CS" : "SC", Chan(data).SettingsText());
                    break;
                case "SC":
                case "CS":
                    if (data.Length != (_nt ? 141 : 170))
                        throw new ArgumentException(cmd);
                    c = Chan(data.Substring(0, _nt ? 2 : 1));
                    c.Settings = new StringBuilder(data);
                    link.Text(_nt ? "CS" : "SC", c.SettingsText());
                    break;
                case "QH":
                    link.Text("SH", Chan(data).Hardware.ToString());
                    break;
                case "SH":
                    if (data.Length != 60)
                        throw new ArgumentException(cmd);
                    c = Chan(data.Substring(0, 1));
                    c.Hardware = new StringBuilder(data);
                    link.Text("SH", data);
                    break;
                case "SF":
                    Error(link, 0, 0);
                    break;
                case "QM":
                    c = Chan(data);
                    link.Text("SM", Fields.Hex(c.Number, 1) + c.Mode);
                    break;
                case "SM":
                    c = Chan(data.Substring(0, 1));
                    if (data[1] == '0')
                        c.Mode = Channel.Run;
                    else
                    {
                        c.Mode = Channel.Learn;
                        c.Learned = false;
                        c.LearnCount = 0;
                        c.LearnSum = new double[Curves.Samples];
                    }
                    link.Text("SM", Fields.Hex(c.Number, 1) + c.Mode);
                    break;
                case "QV":
                    c = Chan(data.Substring(0, data.Length - 1));
                    link.Send(data.EndsWith("L") ? LearnFrame(c) : RunFrame(c));
                    break;
                case "CC":
                case "QQ":
                    c = Chan(data);
                    c.Pass = c.FailGross = 0;
                    link.Send(RunFrame(c));
                    break;
                case "VQ":
                    c = Chan(data);
                    link.Text("VM", Fields.Hex(c.Number, 1) + Fields.Hex(c.Validation, 1));
                    break;
                case "VM":
                    c = Chan(data.Substring(0, 1));
                    c.Validation = Convert.ToInt32(data.Substring(1), 16);
                    link.Text("VM", Fields.Hex(c.Number, 1) + Fields.Hex(c.Validation, 1));
                    break;
                case "Q5":
                case "P5":
                    c = Chan(data.Substring(0, 1));
                    if (cmd == "P5")
                    {
                        c.Slope = Convert.ToInt32(data.Substring(1, 8), 16);
                        c.Intercept = Convert.ToInt32(data.Substring(9, 8), 16);
                    }
                    link.Text("P5", Fields.Hex(c.Number, 1) + Fields.Hex((uint)c.Slope, 8) + Fields.Hex((uint)c.Intercept, 8));
                    break;
                case "DF":
                    ResetDefaults(link, data);
                    break;
                case "QI":
                    link.Text("SI", IoStatus());
                    break;
                case "HQ":
                    link.Text("HS", Fields.Hex(OutputCount, 2) + Fields.Hex(InputCount, 2));
                    break;
                case "IQ":
                    link.Text("HI", _inputs[Convert.ToInt32(data, 16) - 1]);
                    break;
                case "RQ":
                    link.Text("HR", _outputs[Convert.ToInt32(data, 16) - 1]);
                    break;
                case "HI":
                    if (data.Length != 6)
                        throw new ArgumentException(cmd);
                    _inputs[Convert.ToInt32(data.Substring(0, 1), 16) - 1] = data;
                    link.Text("HI", data);
                    break;
                case "HR":
                    if (data.Length != 17)
                        throw new ArgumentException(cmd);
                    _outputs[Convert.ToInt32(data.Substring(0, 1), 16) - 1] = data;
                    link.Text("HR", data);
                    break;
                case "SN":
                case "WS":
                    if (cmd == "WS")
                    {
                        _serial = data.Substring(0, 14).TrimEnd();
                        _mac = data.Substring(14, 12);
                    }
                    link.Text("SN", "C" + Fields.Hex(_model / 100, 2) + Fields.Hex(_channels.Count, 1) + Firmware.Substring(0, 8)
                        + "24" + _serial.PadRight(14).Substring(0, 14) + _mac);
                    break;
                case "PQ":
                    int index = Convert.ToInt32(data, 16);
                    if (index == 0)
                        link.Text("PI", Fields.Hex(_profiles.Count, 1) + _channels.Count.ToString("X"));
                    else
                    {
                        var entry = _profiles.ElementAt(index - 1);
                        link.Text("PN", Fields.Hex(entry.Key, 1) + entry.Value[0]);
                        link.Text("PC", Fields.Hex(entry.Key, 1) + entry.Value[1]);
                    }
                    break;
                case "PH":
                    _profiles.Clear();
                    Error(link, 0, 0);
                    break;
                case "PN":
                case "PC":
                    if (cmd == "PC" && data.Length != 170)
                        throw new ArgumentException(cmd);
                    int number = Convert.ToInt32(data.Substring(0, 1), 16);
                    if (!_profiles.ContainsKey(number))
                        _profiles[number] = new[] { "", new string('0', 169) };
                    _profiles[number][cmd == "PN" ? 0 : 1] = data.Substring(1);
                    Error(link, 0, 0);
                    break;
                case "PS":
                    if (!_nt || data.Length != 141)
                        throw new ArgumentException(cmd);
                    c = _channels[int.Parse(data.Substring(0, 2)) - 1];
                    c.Settings = new StringBuilder(Fields.Hex(c.Number, 2) + data.Substring(2));
                    Error(link, c.Number, 0);
                    break;
                case "RS":
                    StartCapture(link, data);
                    break;
                case "RA":
                    if (_capture != null && _capture.Link == link && Convert.ToInt32(data, 16) > 0)
                        SendPacket();
                    break;
                case "RD":
                    if (_capture == null || _capture.Packet == null)
                        throw new ArgumentException(cmd);
                    link.Text("RD", _capture.Packet);
                    break;
                case "RX":
                    int ch = _capture != null ? _capture.Channel : 0;
                    _capture = null;
                    Error(link, ch, 0);
                    break;
                default:
                    Console.WriteLine("unsupported command {0} {1}", cmd, data);
                    break;
            }
        }

        /// <summary>
        /// DF on a 2100 resets every channel and the device settings; otherwise DF carries the
        /// 1-based channel and '1' for global defaults (which also resets the device settings).
        /// Each channel answers with its run curve, SH and SC/CS; an EC ends the reply.
        /// </summary>
        void ResetDefaults(Link link, string data)
        {
            var list = _channels.ToList();
            if (!_nt && data.Length >= 2)
                list = new List<Channel> { _channels[int.Parse(data.Substring(0, data.Length - 1)) - 1] };
            if (_nt || data.EndsWith("1"))
                ResetDevice(_channels.Count);
            foreach (var c in list)
            {
                c.Reset();
                link.Send(RunFrame(c));
                link.Text("SH", c.Hardware.ToString());
                link.Text(_nt ? "CS" : "SC", c.SettingsText());
            }
            Error(link, 0, 0);
        }

        /// <summary>
        /// Inputs: input n is high while the press of channel n strokes. Outputs: the OK and SD
        /// relays of each channel's hardware settings after its last judged curve. Sensors: the
        /// enabled channels.
        /// </summary>
        string IoStatus()
        {
            int inputs = 0, outputs = 0, sensors = 0;
            foreach (var c in _channels)
            {
                if (c.Pressing && c.Number <= InputCount)
                    inputs |= 1 << (c.Number - 1);
                if (c.Enabled)
                    sensors |= 1 << (c.Number - 1);
                if (c.Learned)
                {
                    int relay = Fields.Get(c.Hardware, Fields.Sh, c.LastResult == 0 ? "OKRelayAssignment" : "SDRelayAssignment");
                    if (relay > 0)
                        outputs |= 1 << (relay - 1);
                }
            }
            return Fields.Hex(inputs, 4) + Fields.Hex(outputs, 4) + "00000" + Fields.Hex(sensors, 2)
                + Fields.Hex(InputCount, 2) + Fields.Hex(OutputCount, 2) + Fields.Hex(_channels.Count, 1);
        }

        /// <summary>
        /// RS: ch(1) gain(1) sample time in s(4) sampling period in us(8) trigger(4) ADC scale(4).
        /// The reply carries the channel's ADC full scale; the capture starts at the next stroke.
        /// </summary>
        void StartCapture(Link link, string data)
        {
            var c = Chan(data.Substring(0, 1));
            long seconds = Convert.ToInt64(data.Substring(2, 4), 16), period = Math.Max(1, Convert.ToInt64(data.Substring(6, 8), 16));
            int total = (int)Math.Min(0xFFFF, Math.Max(PacketSamples * 2, seconds * 1000000 / period));
            int fullScale = c.Get("AdcFullScaleValueRaw");
            _capture = new Capture
            {
                Link = link,
                Channel = c.Number,
                Signal = Curves.Realtime(c.Random, total, period, _interval, fullScale),
            };
            link.Text("RS", data.Substring(0, 18) + Fields.Hex(fullScale, 4));
        }

        void SendPacket()
        {
            var cap = _capture;
            int count = Math.Min(PacketSamples, cap.Signal.Length - cap.Sent);
            var sb = new StringBuilder("0" + Fields.Hex(cap.Signal.Length - cap.Sent - count, 4));
            for (int i = 0; i < count; i++)
                sb.Append(Fields.Hex(cap.Signal[cap.Sent + i], 4));
            cap.Sent += count;
            cap.Packet = sb.ToString();
            cap.Link.Text("RD", cap.Packet);
        }

        /// <summary>
        /// The press: every interval each enabled channel strokes for half the interval, then
        /// sends its curve; a channel in realtime sends the trigger points and the first packet
        /// of its capture instead.
        /// </summary>
        public void Run()
        {
            while (true)
            {
                lock (_sync)
                    foreach (var c in _channels)
                        c.Pressing = c.Enabled;
                Thread.Sleep(_interval / 2);
                lock (_sync)
                {
                    foreach (var c in _channels)
                    {
                        c.Pressing = false;
                        if (_capture != null && _capture.Channel == c.Number)
                        {
                            if (!_capture.Started)
                            {
                                _capture.Started = true;
                                for (int i = 0; i < 200; i += 10)
                                    _capture.Link.Text("RP", Fields.Hex(_capture.Signal[i], 4));
                                SendPacket();
                            }
                        }
                        else if (c.Enabled)
                            Stroke(c);
                    }
                }
                Thread.Sleep(_interval - _interval / 2);
            }
        }

        /// <summary>
        /// The stroke force as a share of full scale: 60 %, or with --sweep N rising in N equal
        /// steps from 10 % to 90 % and then starting again, so the strokes cover the sensor range.
        /// </summary>
        double Level(Channel c)
        {
            return _sweep == 0 ? 0.6 : 0.1 + 0.8 * (c.Strokes++ % _sweep) / (_sweep - 1);
        }

        /// <summary>
        /// In Learn the stroke adds to the learn average and sends the run curve (counters
        /// unchanged) and the learn curve; once LearnCyclesMin strokes are in and the average peak
        /// moved by no more than LearnTolerance (per mille), or LearnCyclesMax strokes are in, the
        /// channel is learned and reports NoLearn. Otherwise a learned channel judges the stroke
        /// and counts it.
        /// </summary>
        void Stroke(Channel c)
        {
            var s = Curves.Press(c.Random, c.Get("AdcFullScaleValueRaw"), Level(c));
            c.RunData = s;
            c.LastResult = 0;
            if (c.Mode == Channel.Learn)
            {
                c.LearnCount++;
                for (int i = 0; i < s.Length; i++)
                    c.LearnSum[i] += s[i];
                c.LearnData = c.LearnSum.Select(v => (ushort)Math.Round(v / c.LearnCount)).ToArray();
                Push(Curves.Frame(c, 'R', s, 0, c.LearnData, Gain(c)));
                Push(LearnFrame(c));
                double peak = c.LearnData.Max();
                bool settled = c.LearnCount >= LearnValue(c, "LearnCyclesMin")
                    && Math.Abs(peak - c.LearnPeak) * 1000 <= LearnValue(c, "LearnTolerance") * peak;
                c.LearnPeak = peak;
                if (settled || c.LearnCount >= Math.Max(1, LearnValue(c, "LearnCyclesMax")))
                {
                    c.Learned = true;
                    c.Mode = Channel.NoLearn;
                    PushText("SM", Fields.Hex(c.Number, 1) + c.Mode);
                }
                return;
            }
            if (c.Learned)
            {
                c.LastResult = Curves.Judge(c, s, c.LearnData);
                if (c.LastResult == 0)
                    c.Pass++;
                else
                    c.FailGross++;
            }
            Push(RunFrame(c));
        }
    }
}
