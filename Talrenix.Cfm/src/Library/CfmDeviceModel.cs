/*
 * Models one CFM device for the host program. It owns the device's channels, a cache of the
 * device's replies, its registry settings and its log state. Read and write methods build an
 * Instruction through InstructionGenerator for the current protocol style (and CFM type where
 * needed), run it over Connection with CommHandlers, and copy parsed replies into _memory. ReadId
 * decides the CFM type and protocol style, and VerifyConnection then reads device settings to grow
 * or shrink the channel list to match. Parsed objects reach OnObjectParsed, update memory and
 * channels, and are then queued to the UI thread through CfmOps.Control. A curve arrival pauses
 * connection polling until the idle timer fires.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.Imaging;
using Talrenix.Utilities;
using Timer = System.Timers.Timer;

namespace Talrenix.Cfm.Library
{
    /// <summary>
    /// Device model for one CFM unit with a numeric id. Channels are numbered from 1 on the wire
    /// and stored from 0 in _channels, so channel n lives at _channels[n - 1].
    /// </summary>
    public class CfmDeviceModel : BaseModel, ITranslatable
    {
        /// <summary>
        /// Instruction that burns settings to flash. It starts in the serial form and is rebuilt by
        /// the ProtocolStyle setter, which also copies it to every channel.
        /// </summary>
        internal Instruction _flashBurnInstruction = InstructionGenerator.BurnSettingsToFlash(ProtocolStyle.Serial);
        /// <summary>
        /// Database log writer driven by LogStart, LogAppend, LogStop and AppendComment. Its Path
        /// also records which log LogOpen opened, for LogUpdateComments.
        /// </summary>
        internal readonly CfmDbLog _logger = new CfmDbLog("");
        private bool _polling = false;
        private readonly CfmRegistry _registry;
        /// <summary>
        /// Channel list. It is also the lock object for multi-step changes, including the Monitor
        /// calls in LogOpen.
        /// </summary>
        private readonly List<CfmChannel> _channels = new List<CfmChannel>();
        /// <summary>
        /// Read-only wrapper over _channels, so callers see adds and removals but cannot change the
        /// list themselves.
        /// </summary>
        private readonly ReadOnlyCollection<CfmChannel> _readonlyChannels;
        /// <summary>
        /// Cache of the latest device replies (id, device info, device settings, interface, input
        /// and output settings), filled by the Read methods and by OnObjectParsed.
        /// </summary>
        private readonly CfmMemory _memory = new CfmMemory();
        private readonly CfmState _state = new CfmState();


        private CfmType _cfmType;
        private BoardId _boardid = BoardId.Unknown;
        private ProtocolStyle _style = ProtocolStyle.Unknown;
        /// <summary>
        /// Set by SetConnection. While it is true, Disconnect leaves the borrowed connection and
        /// the cached memory in place.
        /// </summary>
        private bool _manualconnection = false;
        /// <summary>
        /// True from GetConnection until VerifyConnection succeeds. While true, ReadId asks in both
        /// protocol styles.
        /// </summary>
        private bool _sendbothstyles = false;

        public event TypedEventHandler<CfmLogState> LogStateChanged;
        public event TypedEventHandler<IChannelSettings> ChannelSettingsWritten;

        /// <summary>
        /// Makes this model reuse another model's open connection and identity, copying its id
        /// reply, board id, CFM type and protocol style without reading the device. It marks the
        /// connection as manual, so Disconnect will not dispose it.
        /// </summary>
        public void SetConnection(CfmDeviceModel model)
        {
            Connection = model.Connection;
            _idresponse = model.Memory.Id;
            _memory.Id = model.Memory.Id;
            _manualconnection = true;
            _boardid = _memory.Id.BoardID;
            CfmType = model.CfmType;
            ProtocolStyle = model.ProtocolStyle;
        }

        /// <summary>
        /// A value above zero makes Disconnect call LogStop(true), which clears the saved log path.
        /// Zero or less keeps the path in the registry.
        /// </summary>
        public int BatchValue
        { get; set; }

        /// <summary>
        /// Exposes the same CfmRegistry as Registry, through the base-class XmlSettings type.
        /// </summary>
        public override XmlSettings Settings
        {
            get { return _registry; }
        }

        public CfmRegistry Registry
        {
            get { return _registry; }
        }

        public ReadOnlyCollection<CfmChannel> Channels
        {
            get { return _readonlyChannels; }
        }

        public CfmMemory Memory
        {
            get { return _memory; }
        }

        public CfmType CfmType
        {
            get { return _cfmType; }
            private set { _cfmType = value; }
        }

        /// <summary>
        /// Set by ReadId. This flag and IsBoardID_CFM1000 are both true only when the board id is
        /// NT_35089_05.
        /// </summary>
        public bool IsConfigDisabled
        { get; private set; }

        public bool IsBoardID_CFM1000
        { get; private set; }

        /// <summary>
        /// Board id from the last ReadId or SetConnection. It stays Unknown until one of them runs;
        /// Disconnect does not reset it.
        /// </summary>
        public BoardId BoardId
        {
            get { return _boardid; }
        }

        /// <summary>
        /// Returns 0 until device settings have been cached. After that, the version comes from the
        /// cached id reply.
        /// </summary>
        public ushort ProtocolVersion
        {
            get 
            { 
                if(_memory.DeviceSettings == null)
                    return 0;
                return _memory.Id.ProtocolVersion;
            }
        }

        public ProtocolStyle ProtocolStyle
        {
            get { return _style; }
            // A style change rebuilds the flash burn instruction and copies it into every current
            // channel under the channel lock, so channel burns use the matching style.
            private set
            {
                _style = value;
                _flashBurnInstruction = InstructionGenerator.BurnSettingsToFlash(value);
                lock (_channels)
                {
                    foreach (var chan in _channels)
                        chan._flashBurnInstruction = _flashBurnInstruction;
                }
            }
        }

        /// <summary>
        /// Set by ReadId from the id reply, forced to VR_HR_PEAK there when any channel has basic
        /// mode enabled, and also set by LogOpen from the first log entry.
        /// </summary>
        public AnalysisStyle AnalysisStyle
        {
            get;
            set;
        }

        public bool Polling
        {
            get { return _polling; }
            internal set { _polling = value; }
        }

        public CfmState State
        {
            get { return _state; }
        }

        /// <summary>
        /// Returns the CfmChannel at a 0-based index, so channel number n is at index n - 1.
        /// </summary>
        public override object this[int index]
        {
            get { return _channels[index]; }
        }

        /// <summary>
        /// Returns null when no id reply is cached.
        /// </summary>
        public override string FirmwareVersion
        {
            get
            {
                if (_memory.Id == null)
                    return null;
                return _memory.Id.Firmware;
            }
        }

        public override int ChannelCount
        {
            get { return _channels.Count; }
        }

        /// <summary>
        /// Gives, for example, "CFM-3 [" plus the connection's own text plus "]" while connected,
        /// and "CFM-3 [Offline]" when Connection is null.
        /// </summary>
        public override string ToString()
        {
            return (Connection != null)
                ? string.Format("CFM-{0} [{1}]", Id, Connection)
                : string.Format("CFM-{0} [Offline]", Id);
        }

        /// <summary>
        /// Creates a model that starts its poll thread at once.
        /// </summary>
        public CfmDeviceModel(int id)
            : this(id, false)
        {
        }

        /// <summary>
        /// Milliseconds the idle timer waits after the last curve before polling restarts. The
        /// constructor copies it into IdleTimer.Interval once, so setting it later does not change
        /// the timer.
        /// </summary>
        public int PollingRestartInsterval
        { get; set; }

        /// <summary>
        /// Builds the model and loads its registry for this id. Unless readOnly is set, it also
        /// starts the poll thread.
        /// </summary>
        public CfmDeviceModel(int id, bool readOnly)
            : base(id)
        {
            PollingRestartInsterval = 5000;
            // The wrapper is built over the live list, so it reflects every later AddChannel and
            // RemoveChannel call.
            _readonlyChannels = new ReadOnlyCollection<CfmChannel>(_channels);

            _registry = new CfmRegistry(id);
            // Saved settings are loaded before any channel is added, because AddChannel binds each
            // channel to registry.ChannelSettings by position.
            _registry.Reload();

            if (!readOnly)
            {
                StartPollThread();
            }

            // The idle timer is wired here but only started by OnNewImageArrival.
            IdleTimer.Elapsed += OnTimerIdle_Elapsed;
            IdleTimer.Interval = PollingRestartInsterval;
        }

        /// <summary>
        /// Drops event subscribers, then disposes and clears every channel under the lock. It
        /// closes the logger and saves the registry, which holds the log path and each channel's
        /// profile path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            LogStateChanged = null;
            ChannelSettingsWritten = null;
            lock (_channels)
            {
                foreach (var chan in _channels)
                    chan.Dispose();
                _channels.Clear();
            }
            _logger.Dispose();
            _registry.Save();
        }

        /// <summary>
        /// When this model opened the connection itself, it disposes it, clears the cached memory
        /// and falls back to Cfm4000. A connection shared through SetConnection is left open.
        /// Logging is stopped in both cases.
        /// </summary>
        protected override void Disconnect()
        {
            if (!_manualconnection)
            {
                if (Connection != null)
                    Connection.Dispose();
                Connection = null;
                _memory.Nullify();
                CfmType = Library.CfmType.Cfm4000;
            }

            var inbatch = this.BatchValue > 0;
            LogStop(inbatch);
        }

        /// <summary>
        /// Each curve arrival stops connection polling and restarts the idle countdown. Polling
        /// therefore resumes only after PollingRestartInsterval ms pass with no curve.
        /// </summary>
        private void OnNewImageArrival(object sender, object value)
        {
            StopConnPolling();
            IdleTimer.Stop();
            IdleTimer.Start();
        }

        /// <summary>
        /// A System.Timers timer, so Elapsed runs on a thread-pool thread, not the UI thread.
        /// </summary>
        public Timer IdleTimer = new System.Timers.Timer();

        /// <summary>
        /// The timer is stopped before polling restarts, so it fires once per quiet period until
        /// the next curve starts it again.
        /// </summary>
        private void OnTimerIdle_Elapsed(object sender, ElapsedEventArgs e)
        {
            IdleTimer.Stop();
            StartConnPolling();
        }

        public void StartConnPolling()
        {
            StartPollThread();
        }

        public void StopConnPolling()
        {
            StopPollThread();
        }

        /// <summary>
        /// Appends a channel and binds it to this model and to the channel registry entry at its
        /// own position. Blank entries are created when the registry has fewer. Example: with two
        /// saved entries, adding a third channel adds one new CfmChannelRegistry and uses index 2.
        /// </summary>
        public void AddChannel(CfmChannel channel)
        {
            lock (_channels)
            {
                channel.SetConnection(this, null);
                channel._model = this;
                _channels.Add(channel);
                while (_registry.ChannelSettings.Count < _channels.Count)
                    _registry.ChannelSettings.Add(new CfmChannelRegistry());
                channel._registry = _registry.ChannelSettings[_channels.Count - 1];
                // The profile name is the saved profile path's file name without directory or
                // extension. For example, a path to "Line1.prof" gives "Line1".
                channel.ProfileName = Path.GetFileNameWithoutExtension(channel._registry.ProfilePath);
                channel.SetTrendRangeUnits(_registry.RangeUnits);

                // Subscribes the channel to the base StatusPoll event, so it receives status
                // polls.
                StatusPoll += channel.OnStatusPoll;
            }
        }

        /// <summary>
        /// Marks every trend graph of the sending channel as just learned. Senders that are not a
        /// CfmChannel are ignored.
        /// </summary>
        void channel_Learned(object sender, EventArgs e)
        {
            var chan = sender as CfmChannel;
            if (chan != null)
            {
                foreach (var graph in chan.Trends)
                    ((graph.State as TrendGraphState)).IsJustLearned = true;
            }
        }

        /// <summary>
        /// Removes and disposes the channel under the lock. Registry entries are kept, so a later
        /// AddChannel at the same position picks up that position's saved settings.
        /// </summary>
        public void RemoveChannel(CfmChannel channel)
        {
            lock (_channels)
            {
                _channels.Remove(channel);
                channel.Dispose();
            }
        }

        ///<summary>
        /// Connection factory; 
        ///</summary>
        protected override Connection GetConnection(ConnectEventArgs e)
        {
            _sendbothstyles = true;
            Connection connection = null;
            try
            {
                // TCP, serial and USB links get receive timeouts of 5000, 3000 and 2000 ms, and
                // USB also runs at 115200 baud.
                switch (e.ConnectionType)
                {
                    case ConnectionType.Tcp:
                    case ConnectionType.TcpPolling:
                        connection = ConnectionFactory.CreateTcpConnection(e.ConnectionInfo.IPAddress, e.ConnectionInfo.TcpPort);
                        connection.ReceiveTimeout = 5000;
                        break;
                    case ConnectionType.Serial:
                        connection = ConnectionFactory.CreateSerialConnection(e.ConnectionInfo.ComPort, e.ConnectionInfo.BaudRate, SerialConnection.ReceiveMode.CompleteMessage);
                        connection.ReceiveTimeout = 3000;
                        break;
                    case ConnectionType.Usb:
                        var conn = ConnectionFactory.CreateUsbConnection(e.ConnectionInfo.UsbSerialNumber);
                        conn.ReceiveTimeout = 2000;
                        conn.BaudRate = 115200;
                        connection = conn;
                        break;
                }

                // Setup shared by all link types: the shared buffer handler and a 5000 ms send
                // timeout. If no case matched, connection is still null, this line throws, and the
                // catch returns null, the same result as a failed creation.
                connection.BufferHandler = CommHandlers.BufferHandler;
                connection.SendTimeout = 5000;
            }
            catch
            {
                // else, connection cannot be created
            }

            return connection;
        }

        /// <summary>
        /// Treats the link as good when device settings can be read, then matches the channel list
        /// to ActiveChannels. Example: with 4 channels and ActiveChannels 2, channels 4 then 3 are
        /// removed; with 1 channel and ActiveChannels 3, channels 2 and 3 are added. The nested
        /// locks in AddChannel and RemoveChannel re-enter the same monitor on this thread.
        /// </summary>
        protected override bool VerifyConnection()
        {
            var ds = ReadDeviceSettings();
            if (ds != null)
            {
                lock (_channels)
                {
                    while(_channels.Count > ds.ActiveChannels)
                        RemoveChannel(_channels[_channels.Count - 1]);
                    while(_channels.Count < ds.ActiveChannels)
                        AddChannel(new CfmChannel((byte)(_channels.Count + 1)));
                }
                // After verification, ReadId asks only in the device's own style.
                _sendbothstyles = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends a curve packet without waiting for a reply and returns what SendPacket reports.
        /// Any exception, including one from a null Connection, returns false.
        /// </summary>
        public bool Send(ICurveResponse curve)
        {
            try
            {
                var instr = InstructionGenerator.Send(_style, curve);
                return Connection.SendPacket(instr.Command);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Routes by the settings' own type tag to the matching typed overload. Unknown tags return
        /// false.
        /// </summary>
        public bool Write(ISettings s)
        {
            switch (s.GetSettingsType())
            {
                case SettingsType.Device:
                    return Write(s as IDeviceSettings);
                case SettingsType.Channel:
                    return Write(s as IChannelSettings);
                case SettingsType.Hardware:
                    return Write(s as HardwareSettings);
                case SettingsType.Input:
                    return Write(s as InputSettingsNT);
                case SettingsType.Output:
                    return Write(s as OutputSettingsNT);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Clears the modified flags, writes the device settings and, only if that succeeds, burns
        /// them to flash. The burn result is not checked, so true means the write itself succeeded.
        /// The flags stay cleared even when the write fails.
        /// </summary>
        public bool Write(IDeviceSettings ds)
        {
            try
            {
                ds.ResetModified();
                var instr = InstructionGenerator.WriteDeviceSettings(_style, _cfmType, ds);
                if (CommHandlers.Process(Connection, instr))
                {
                    CommHandlers.Process(Connection, _flashBurnInstruction);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Uses the same write-then-burn sequence for one channel. cs.Channel is 1-based, and a
        /// number outside 1..ChannelCount throws before anything is sent, giving false.
        /// ChannelSettingsWritten is raised only after a successful write.
        /// </summary>
        public bool Write(IChannelSettings cs)
        {
            try
            {
                var chan = _channels[cs.Channel - 1];
                cs.ResetModified();
                var instr = InstructionGenerator.WriteChannelSettings(_style, _cfmType, cs);
                if (CommHandlers.Process(Connection, instr))
                {
                    CommHandlers.Process(Connection, _flashBurnInstruction);
                    if (ChannelSettingsWritten != null)
                        ChannelSettingsWritten(this, cs);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Uses the same write-then-burn sequence as device settings. Here the instruction is built
        /// from the style alone, without the CFM type.
        /// </summary>
        public bool Write(HardwareSettings hs)
        {
            try
            {
                hs.ResetModified();
                var instr = InstructionGenerator.WriteHardwareSettings(_style, hs);
                if (CommHandlers.Process(Connection, instr))
                {
                    CommHandlers.Process(Connection, _flashBurnInstruction);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Input settings are written without a flash burn and without clearing modified flags.
        /// </summary>
        public bool Write(InputSettingsNT ins)
        {
            try
            {
                var instr = InstructionGenerator.WriteInputSettings(_style, ins);
                if (CommHandlers.Process(Connection, instr))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Works like the input overload, for output settings.
        /// </summary>
        public bool Write(OutputSettingsNT os)
        {
            try
            {
                var instr = InstructionGenerator.WriteOutputSettings(_style, os);
                if (CommHandlers.Process(Connection, instr))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Caches the whole DeviceInfoResponse but returns only its inner DeviceInfo. Returns null
        /// on failure or any exception.
        /// </summary>
        public override IDeviceInfo ReadDeviceInfo()
        {
            try
            {
                var instr = InstructionGenerator.ReadDeviceInfo(_style);
                if (CommHandlers.Process(Connection, instr))
                {
                    var response = instr.Tag as DeviceInfoResponse;
                    _memory.DeviceInfo = response;
                    return response.DeviceInfo;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The request format depends on the current style and CFM type as set by ReadId. The reply
        /// is cached and also drives VerifyConnection.
        /// </summary>
        public IDeviceSettings ReadDeviceSettings()
        {
            try
            {
                var instr = InstructionGenerator.ReadDeviceSettings(_style, _cfmType);
                if (CommHandlers.Process(Connection, instr))
                {
                    var response = instr.Tag as DeviceSettingsResponse;
                    _memory.DeviceSettings = response.Settings;
                    return response.Settings;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Only Cfm2100 devices have interface settings; other types return null without sending
        /// anything. The reply supplies the input and output counts used by ReadInputSettings and
        /// ReadOutputSettings.
        /// </summary>
        public InterfaceInfoResponse ReadInterfaceSettings()
        {
            if (_cfmType != CfmType.Cfm2100) return null;
            try
            {
                var instr = InstructionGenerator.ReadInterfaceSettings(_style);
                if (CommHandlers.Process(Connection, instr))
                {
                    var response = instr.Tag as InterfaceInfoResponse;
                    _memory.InterfaceInfo = response;
                    return response;
                }
            }
            catch
            {
            }
            return null;
        }

        public InputSettingsResponse[] ReadInputSettings()
        {
            // Loads interface info on first use to learn how many inputs to read.
            if (_memory.InterfaceInfo == null && ReadInterfaceSettings() == null) return null;
            if (_cfmType != CfmType.Cfm2100) return null;
            try
            {
                // Reads inputs one at a time, numbered from 1. Any failed read abandons the batch
                // and returns null without touching the cache. Example: InputCount 3 sends
                // requests for inputs 1, 2 and 3.
                var a = new InputSettingsResponse[_memory.InterfaceInfo.InputCount];
                for (var i = 0; i < a.Length; ++i)
                {
                    var instr = InstructionGenerator.ReadInputSettings(_style, i + 1);
                    if (CommHandlers.Process(Connection, instr))
                    {
                        a[i] = instr.Tag as InputSettingsResponse;
                        continue;
                    }
                    return null;
                }
                // When the cached array has the same length, its elements are overwritten in
                // place, so code holding that array sees the new replies. Otherwise the array is
                // replaced.
                if (_memory.InputSettings == null || _memory.InputSettings.Length != a.Length)
                    _memory.InputSettings = a;
                else
                    for (var i = 0; i < a.Length; ++i)
                        _memory.InputSettings[i] = a[i];
                return a;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Mirrors ReadInputSettings for outputs: it is sized by OutputCount, reads from 1, returns
        /// null on any failed read, and has the same in-place cache update.
        /// </summary>
        public OutputSettingsResponse[] ReadOutputSettings()
        {
            if (_memory.InterfaceInfo == null && ReadInterfaceSettings() == null) return null;
            if (_cfmType != CfmType.Cfm2100) return null;
            try
            {
                var a = new OutputSettingsResponse[_memory.InterfaceInfo.OutputCount];
                for (var i = 0; i < a.Length; ++i)
                {
                    var instr = InstructionGenerator.ReadOutputSettings(_style, i + 1);
                    if (CommHandlers.Process(Connection, instr))
                    {
                        a[i] = instr.Tag as OutputSettingsResponse;
                        continue;
                    }
                    return null;
                }
                if (_memory.OutputSettings == null || _memory.OutputSettings.Length != a.Length)
                    _memory.OutputSettings = a;
                else
                    for (var i = 0; i < a.Length; ++i)
                        _memory.OutputSettings[i] = a[i];

                return a;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Base-class hook that returns the typed id reply as an object and reports success when
        /// one was read.
        /// </summary>
        protected override bool ReadId(out object response)
        {
            response = ReadId();
            return response != null;
        }

        /// <summary>
        /// Reads the device id and derives board id, CFM type, cached id, protocol style, analysis
        /// style and the board flags from it. Returns null if the request fails, the reply is not
        /// an IdResponse, or an exception is thrown.
        /// </summary>
        public IdResponse ReadId()
        {
            try
            {
                Instruction instr;

                if (_sendbothstyles == true)
                    instr = InstructionGenerator.ReadId(ProtocolStyle.Both);
                else
                    instr = InstructionGenerator.ReadId(ProtocolStyle);

                ProcessError error;

                if (CommHandlers.Process(Connection, instr, out error))
                {
                    var response = instr.Tag as IdResponse;
                    if (response != null)
                    {
                        // The type rules are checked in order. Boards 01, 02, 05 and 09 give
                        // Cfm2100, then any firmware starting with "2." gives Cfm2100, then
                        // firmware containing "2000" gives Cfm2000, and anything else gives
                        // Cfm4000. For example, firmware "2.2000" is Cfm2100 because the "2." rule
                        // comes first.
                        _boardid = response.BoardID;
                        //if firmware of 2.x, if CFM2100, if BoardID 1,2,5,9 then CFM2100
                        if (response.BoardID == BoardId.NT_35089_01 || response.BoardID == BoardId.NT_35089_02 || response.BoardID == BoardId.NT_35089_05 || response.BoardID == BoardId.NT_35089_09)
                        {
                            CfmType = CfmType.Cfm2100;
                        }
                        else if (response.Firmware.StartsWith("2."))
                        {
                            CfmType = CfmType.Cfm2100;
                        }
                        else if (response.Firmware.IndexOf("2000") > -1)
                        {
                            CfmType = CfmType.Cfm2000;
                        }
                        else
                        {
                            CfmType = CfmType.Cfm4000;
                        }

                        _memory.Id = response;
                        // The style comes from the reply, so later requests use the device's own
                        // protocol. The setter also rebuilds each channel's burn instruction.
                        ProtocolStyle = response.ProtocolStyle;
                        AnalysisStyle = response.AnalysisStyle;
                        IsConfigDisabled = response.BoardID == BoardId.NT_35089_05;
                        IsBoardID_CFM1000 = response.BoardID == BoardId.NT_35089_05;

                        // Any channel with cached settings in basic mode overrides the reported
                        // analysis style with VR_HR_PEAK. Channels without cached settings are
                        // skipped.
                        for (var chan = 0; chan < _channels.Count; chan++)
                            if (_channels[chan].Memory.ChannelSettings != null && _channels[chan].Memory.ChannelSettings.BasicModeEnabled)
                            {
                                AnalysisStyle =  AnalysisStyle.VR_HR_PEAK;
                                break;
                            }
                    }
                    else
                    {
                        return null;
                    }
                    return response;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Returns the parsed profile-count reply, or null on failure or exception.
        /// </summary>
        public ProfileInfoResponse ReadNumberOfProfiles()
        {
            try
            {
                var instr = InstructionGenerator.ReadNumberOfProfiles(_style);
                if (CommHandlers.Process(Connection, instr))
                {
                    return instr.Tag as ProfileInfoResponse;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Entries 0 and 1 of the processed set are taken as the name reply and the channel config
        /// reply. Either may be null if its type does not match.
        /// </summary>
        public ProfileEntry ReadProfile(int number)
        {
            try
            {
                var instrs = InstructionGenerator.ReadProfile(_style, number);
                if (CommHandlers.Process(Connection, instrs))
                {
                    var entry = new ProfileEntry();
                    entry.ProfileName = instrs[0] as ProfileNameResponse;
                    entry.ProfileConfig = instrs[1] as ProfileChannelConfigResponse;
                    return entry;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// True only when the clear-profiles instruction was processed.
        /// </summary>
        public bool ClearProfileHeader()
        {
            try
            {
                var instr = InstructionGenerator.ClearProfiles(_style);
                if (CommHandlers.Process(Connection, instr))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Writes one profile in the NT settings format. Returns false on failure or exception.
        /// </summary>
        public bool WriteNTProfile(int number, ChannelSettingsNT settings)
        {
            try
            {
                var instr = InstructionGenerator.WriteNTProfile(_style, number, settings);
                return CommHandlers.Process(Connection, instr);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Use this method to write the device information for a CFM2100.
        /// </summary>
        /// <param name="serialnumber"></param>
        /// <param name="macaddress"></param>
        /// <returns></returns>
        public override bool WriteDeviceInfo(string serialnumber, string macaddress)
        {
            try
            {
                var instr = InstructionGenerator.WriteDeviceInfo(_style, serialnumber, macaddress);
                return CommHandlers.Process(Connection, instr);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Writes the name, then the channel config, both under the index taken from the name
        /// reply. The config is sent only after the name succeeds, so a false result can still
        /// leave the new name on the device.
        /// </summary>
        public bool WriteProfileEntry(ProfileEntry entry)
        {
            try
            {
                int number = entry.ProfileName.Index;
                var instr1 = InstructionGenerator.WriteProfileName(_style, number, entry.ProfileName.Name);
                var instr2 = InstructionGenerator.WriteProfileChannelConfig(_style, number, entry.ProfileConfig.Settings);
                if (CommHandlers.Process(Connection, instr1))
                {
                    return CommHandlers.Process(Connection, instr2);
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Opens the whole log with no query or record limit, outside analysis mode.
        /// </summary>
        public List<CfmLogEntry> LogOpen(string path, out CfmChannel[] channels)
        {
            int count;
            return LogOpen(path, null, null, -1, false, out count, out channels);
        }

        /// <summary>
        /// Passes the query and record limit through, outside analysis mode.
        /// </summary>
        public List<CfmLogEntry> LogOpen(string path, object sender, string query, int numRecs, out int maxRecs, out CfmChannel[] channels)
        {
            maxRecs = -1;
            return LogOpen(path, sender, query, numRecs, false, out maxRecs, out channels);
        }

        /// <summary>
        /// Opens a saved log file at the disk path provided. Fails if an active run is in progress.
        /// </summary>
        /// <param name="path">Must be an absolute file path at least 3 characters long.</param>
        /// <returns>The number of records in the file.</returns>
        public List<CfmLogEntry> LogOpen(string path, object sender, string query, int numRecs, bool isLogAnalysisMode, out int maxRecs, out CfmChannel[] channels)
        {
            // Holds the channel lock for the whole load. Both return paths release it explicitly,
            // and an exception releases it before being rethrown.
            Monitor.Enter(_channels);
            try
            {
                maxRecs = -1;
                // CfmLogger.Read returns the entries and puts the total record count in maxRecs.
                // The query, sender and numRecs select and limit what is read.
                var entries = CfmLogger.Read(path, out maxRecs, query, sender, numRecs);
                var newChannels = new List<CfmChannel>();
                // An empty result leaves the current channels and their logged entries unchanged.
                if (entries.Count > 0)
                {
                    // Entries from an earlier log are cleared from every channel before the new
                    // entries are placed.
                    foreach (var chan in _channels)
                        chan.LoggedEntries.Clear();

                    foreach (var entry in entries)
                    {
                        var curve = entry.RunCurve;
                        if (curve != null)
                        {
                            // A curve whose command is "CF" stops the load. A message is shown,
                            // the lock is released, and an empty list is returned with channels
                            // set to null. Entries this loop already placed in channels stay
                            // there.
                            if (curve.Command.ToUpper() == "CF")
                            {
                                CfmMessages.FV3Logfile();
                                Monitor.Exit(_channels);
                                entries.Clear();
                                channels = null;
                                return entries;
                            }
                            // Channels are created up to the highest channel number seen. For
                            // example, a first entry for channel 3 on an empty model creates
                            // channels 1, 2 and 3, and all three are returned in channels.
                            while (_channels.Count < curve.Channel)
                            {
                                // add as many channels as necessary
                                var newChan = new CfmChannel((byte)(_channels.Count + 1), isLogAnalysisMode, null);
                                newChannels.Add(newChan);
                                AddChannel(newChan);
                            }
                            _channels[curve.Channel - 1].LoggedEntries.Add(entry);
                        }
                    }

                    // The first entry's firmware becomes the model's cached id and analysis style,
                    // reached through channel 0's CfmModel.
                    if (_channels.Count > 0 && entries.Count > 0)
                    {
                        _channels[0].CfmModel.AnalysisStyle = entries[0].Firmware.AnalysisStyle;
                        _channels[0].CfmModel.Memory.Id = entries[0].Firmware;
                    }
                    // Every trend gets the log-line decorator, which LogStop removes again.
                    // Channels are also translated when CfmOps.RM is set.
                    foreach (var chan in _channels)
                    {
                        foreach (var trend in chan.Trends)
                            trend.Decorators += Talrenix.Imaging.TrendGraphDecorators.DrawLogLine;
                        if (CfmOps.RM != null)
                            chan.Translate(CfmOps.RM, ResourceManager.CultureInfo);
                    }
                }

                // The CFM type follows the log file's format, even when no entries were read.
                if (CfmDbLog.IsNewTechnologyLogFile(path))
                    CfmType = CfmType.Cfm2100;
                else
                    CfmType = CfmType.Cfm4000;

                channels = newChannels.ToArray();
                // Puts the model in Viewing state and points the logger at the file, so
                // LogUpdateComments works on this log.
                UpdateState(CfmLogState.Viewing);
                _logger.Path = path;
                Monitor.Exit(_channels);
                return entries;
            }
            catch
            {
                Monitor.Exit(_channels);
                throw;
            }
        }

        /// <summary>
        /// Creates a new log at the disk path provided. Fails if an active run is in progress.
        /// </summary>
        /// <param name="path">Must be an absolute file path at least 3 characters long.</param>
        public void LogStart(string path)
        {
            // The logger starts on the path before the registry saves it as the active log path,
            // which only LogStop(true) clears. The state change comes last.
            CfmDbLog.IsNoClass = false;
            _logger.Path = path;
            _logger.Start();
            _registry.LogPath = path;
            _registry.Save();
            UpdateState(CfmLogState.Logging);
        }

        /// <summary>
        /// Stops logging.
        /// </summary>
        /// <param name="clearpath">If clearpath is true, then the log path will no longer exist and the active log will not be continued automatically after the program closes.</param>        
        public void LogStop(bool clearpath)
        {
            // The saved registry path is cleared only on request. The state goes to Off and the
            // log decorators are removed from every trend before the logger is stopped. The logger
            // is stopped only when its state is not None.
            if (clearpath)
            {
                _registry.LogPath = null;
                _registry.Save();
            }
            UpdateState(CfmLogState.Off);
            lock (_channels)
            {
                foreach (var chan in _channels)
                {
                    foreach (var trend in chan.Trends)
                    {
                        trend.Decorators -= TrendGraphDecorators.DrawReadingLabels;
                        trend.Decorators -= TrendGraphDecorators.DrawLogLine;
                    }
                }
            }
            if (_logger.State != LogState.None)
                _logger.Stop();
        }

        /// <summary>
        /// Appends the logfile at the disk path provided. Fails if an active run is in progress.
        /// </summary>
        /// <param name="path">Must be an absolute file path at least 3 characters long.</param>
        public void LogAppend(string path)
        {
            // Works like LogStart, but resumes the existing file instead of starting a new one.
            _logger.Path = path;
            _logger.Resume();
            _registry.LogPath = path;
            _registry.Save();
            UpdateState(CfmLogState.Logging);
        }

        /// <summary>
        /// Updates the comments of a log file. Works when not logging.
        /// </summary>
        /// <param name="entries"></param>
        public void LogUpdateComments(params ILogComment[] entries)
        {
            var logpath = _logger.Path;
            // A log that is not .fvdb is converted first by rewriting it under the .fvdb
            // extension; the comments then go into the converted copy. _logger.Path then points
            // at the converted file.
            if (logpath.IndexOf(".fvdb") < 0)
            {
                CfmMessages.OldLogFileAutoConvert();
                int count;
                var logentries = CfmLogger.Read(logpath, out count, null, null, -1);
                // Example: "run.mdb" and "run.cfmlog" both become "run.fvdb".
                logpath = logpath.Replace(".mdb", ".fvdb").Replace(".cfmlog", ".fvdb");
                CfmDbLog.Write(logpath, logentries);
                _logger.Path = logpath;
            }
            // Comments are always written to a path containing ".fvdb".
            CfmDbLog.UpdateComments(logpath, entries);
        }


        /// <summary>
        /// Appends comments to an active log file. Only works when a log file is being written to. 
        /// </summary>
        /// <param name="comment"></param>
        /// <param name="classID"></param>
        /// <param name="channel"></param>
        public void AppendComment(string comment, int classID, byte channel)
        {
            // Valid only while logging; otherwise it throws InvalidOperationException.
            if (_state.LogState != CfmLogState.Logging) throw new InvalidOperationException("You are currently not logging data.");
            _logger.Append(comment, classID, channel);
        }

        /// <summary>
        /// The disk path of the log file being logged to.
        /// </summary>
        public string LogPath
        {
            get { return _logger.Path; }
        }

        /// <summary>
        /// When CfmOps.Control needs an invoke, it queues itself on the UI thread and returns at
        /// once. There, LogStateChanged fires only when the state actually changes, and then the
        /// new state is stored. With no control set, it runs on the caller's thread.
        /// </summary>
        private void UpdateState(CfmLogState state)
        {
            if (CfmOps.Control != null && CfmOps.Control.InvokeRequired)
            {
                CfmOps.Control.BeginInvoke(new Action<CfmLogState>(UpdateState), new object[] { state });
                return;
            }
            if (_state.LogState != state && LogStateChanged != null) LogStateChanged(this, state);
            _state.LogState = state;
        }

        /// <summary>
        /// Reset to defaults for 2100
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ResetToDefaults(string data = "")
        {
            // Cfm2100 only. The receive timeout is multiplied by the number of active channels for
            // the reset and restored in finally on every exit. For example, a 3000 ms serial
            // timeout with 4 channels waits up to 12000 ms.
            if (_cfmType != CfmType.Cfm2100) throw new InvalidOperationException("Wrong CFM type.");
            var timeout = Connection.ReceiveTimeout;
            try
            {
                Connection.ReceiveTimeout *= _memory.DeviceSettings.ActiveChannels;
                var instrs = InstructionGenerator.ResetDefault(_style, data);
                return CommHandlers.Process(Connection, instrs);
            }
            catch
            {
            }
            finally
            {
                Connection.ReceiveTimeout = timeout;
            }
            return false;
        }

        /// <summary>
        /// Reset defaults by channel and scope for models other than 2100
        /// </summary>
        /// <param name="index">0-based</param>
        /// <param name="scope"></param>
        /// <returns></returns>
        public bool ResetToDefaults(int index, DefaultScope scope)
        {
            // For every type except Cfm2100. The 0-based index is sent as index + 1, with the same
            // timeout scaling and restore.
            if (_cfmType == CfmType.Cfm2100) throw new InvalidOperationException("Wrong CFM type.");
            var timeout = Connection.ReceiveTimeout;
            try
            {
                Connection.ReceiveTimeout *= _memory.DeviceSettings.ActiveChannels;
                var instrs = InstructionGenerator.ResetDefault(_style, index + 1, scope);
                return CommHandlers.Process(Connection, instrs);
            }
            catch
            {
            }
            finally
            {
                Connection.ReceiveTimeout = timeout;
            }
            return false;
        }

        /// <summary>
        /// Returns the parsed realtime info reply, or null on failure or exception.
        /// </summary>
        public RealtimeInfoResponse SendRealtimeStart(int channel, int gain, int sampleTime, int triggerLevel)
        {
            try
            {
                var instr = InstructionGenerator.StartRealtimeMode(_style, channel,
                    gain, sampleTime, 1000, triggerLevel, 1);
                if (CommHandlers.Process(Connection, instr))
                {
                    return instr.Tag as RealtimeInfoResponse;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Sent without waiting for a reply. Unlike the other senders, it has no try/catch, so
        /// exceptions such as one from a null Connection reach the caller.
        /// </summary>
        public void SendRealtimeAck(uint samplesRemaining)
        {
            var instr = InstructionGenerator.RealtimeAcknowledgment(_style, samplesRemaining);
            Connection.SendPacket(instr.Command);
        }

        /// <summary>
        /// Returns true only when the exit instruction was processed.
        /// </summary>
        public bool SendRealtimeEnd()
        {
            try
            {
                var instr = InstructionGenerator.ExitRealtimeMode(_style);
                return CommHandlers.Process(Connection, instr);
            }
            catch
            {
            }
            return false;
        }

        public delegate void NewDataReponse(object obj);
        /// <summary>
        /// Raised from OnObjectParsed for every parsed object, on the calling thread, before the
        /// UI-thread stage is queued.
        /// </summary>
        public event NewDataReponse NewDataResponseArrived;

        /// <summary>
        /// Translates every channel under the channel lock.
        /// </summary>
        public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture)
        {
            lock (_channels)
            {
                foreach (var chan in _channels)
                {
                    chan.Translate(resources, culture);
                }
            }
        }

        /// <summary>
        /// First stage of handling a parsed object: it updates channel and model memory by type,
        /// notifies NewDataResponseArrived and the channel, then queues the UI-thread stage.
        /// Nothing happens while there are no channels, and any exception is swallowed.
        /// </summary>
        protected override void OnObjectParsed(object sender, object obj)
        {
            if (_channels.Count == 0)
                return;
            try
            {
                var index = -1;
                var curve = obj as ICurveResponse;
                if (curve != null) // curve or graph might update state/has changed, raise event and update gui
                {
                    // A curve only sets the target channel here; its UI work happens in
                    // OnObjectParsedInvoked.
                    index = curve.Channel;
                }
                var chanset = obj as ChannelSettingsResponse;
                if (chanset != null)
                {
                    index = chanset.Settings.Channel;
                    // These channel numbers index straight into the list. A number outside
                    // 1..ChannelCount throws, and the catch drops the object along with all later
                    // steps.
                    _channels[index - 1].IncomingParse(chanset);
                }

                var hardware = obj as HardwareConfigResponse;
                if (hardware != null)
                {
                    index = hardware.Settings.Channel;
                    _channels[index - 1].IncomingParse(hardware);
                }
                var mode = obj as ModeResponse;
                if (mode != null)
                {
                    index = mode.Channel;
                    _channels[index - 1].IncomingParse(mode);
                }
                var ds = obj as DeviceSettingsResponse;
                if (ds != null)
                {
                    _memory.DeviceSettings = ds.Settings;
                }
                var inputSettings = obj as InputSettingsResponse;

                if (inputSettings != null)
                {
                    // Input and output replies replace one slot, chosen by their 1-based Number.
                    // This happens only after ReadInputSettings or ReadOutputSettings has created
                    // the cached array.
                    var inputResp = _memory.InputSettings;
                    if (inputResp != null)
                    {
                        inputResp[inputSettings.Settings.Number - 1] = inputSettings;
                    }
                }
                var outputSettings = obj as OutputSettingsResponse;
                if (outputSettings != null)
                {
                    var outputRsp = _memory.OutputSettings;
                    if (outputRsp != null)
                    {
                        outputRsp[outputSettings.Settings.Number - 1] = outputSettings;
                    }
                }

                if (NewDataResponseArrived != null)
                    NewDataResponseArrived(obj);

                // save off the item in channel memory
                if (index >= 1 && index <= _channels.Count)
                {
                    _channels[index - 1].TriggerObjectParsed(obj);
                }

                // BeginInvoke queues the second stage on the UI thread and returns without
                // waiting. If CfmOps.Control is null, this throws and the catch skips the UI
                // stage.
                CfmOps.Control.BeginInvoke(new Action<object>(OnObjectParsedInvoked), new object[] { obj });
            }
            catch { }
        }

        /// <summary>
        /// Second stage, run on the UI thread. It handles curves, mode replies and channel settings
        /// replies for channels in range; other objects do nothing here.
        /// </summary>
        private void OnObjectParsedInvoked(object obj)
        {
            try
            {
                var index = -1;
                var curve = obj as ICurveResponse;
                if (curve != null) // curve or graph might update state/has changed, raise event and update gui
                {
                    // Every curve, even one for an out-of-range channel, stops connection polling
                    // and restarts the idle countdown.
                    OnNewImageArrival(this, this);
                    index = curve.Channel;
                    if (index >= 1 && index <= _channels.Count)
                    {
                        // For commands containing "R", the expected cycle count is the sum of the
                        // four counters. For example, 10 passes and 2 gross failures give 12.
                        // Other commands leave it 0.
                        uint calculatedCounts = 0;
                        if(curve.Command.Contains("R"))
                        {
                         calculatedCounts = curve.CtrFailGross + curve.CtrFailHiInsul + curve.CtrFailSigma + curve.CtrPass;
                        }
                        var chan = _channels[index - 1];
                        // The channel is updated when the curve carries data or the count differs
                        // from chan.CycleCount. The extra trigger fires for learn-mode data or a
                        // changed count.
                        if (curve.Data.Length != 0 || chan.CycleCount != calculatedCounts)
                        {
                            // CURVE, might also have GRAPH
                            if ((curve.Data.Length > 0 && chan.Memory.Mode != null && chan.Memory.Mode.Mode == Mode.Learn) || chan.CycleCount != calculatedCounts) // learncurve
                                _channels[index - 1].TriggerObjectParsedInvoked(obj);
                            _channels[index - 1].IncomingParseInvoked(curve);
                        }
                        
                        // extra code that runs only when mode is off to handle off states of other buttons
                        if (_channels[index - 1].Memory.Mode.Mode == Mode.Off)
                        {
                            _channels[index - 1].ClearModeDecorators();
                        }
                    }
                }
                var modeM = obj as ModeResponse;
                if (modeM != null)
                {
                    index = modeM.Channel;
                    if (index >= 1 && index <= _channels.Count)
                    {
                        _channels[index - 1].IncomingParseInvoked(modeM);
                        // Mode replies are parsed before the trigger fires, so handlers see the
                        // new mode.
                        _channels[index - 1].TriggerObjectParsedInvoked(modeM);
                    }
                }
                var cs = obj as ChannelSettingsResponse;
                if (cs != null)
                {
                    index = cs.Settings.Channel;
                    if (index >= 1 && index <= _channels.Count)
                    {
                        _channels[index - 1].IncomingParseInvoked(cs);
                    }
                }
            }
            catch { }
        }

    }

}
