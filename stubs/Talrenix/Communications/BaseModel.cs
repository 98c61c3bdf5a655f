// Stand-in for the maker's Talrenix.Communications library: the base of a device model. It connects
// when given ConnectionArgs, identifies the device, polls it while connected and reports the
// connection state and poll status.
using System;
using System.Threading;
using Talrenix.Utilities;

namespace Talrenix.Communications
{
    public abstract class BaseModel : IDisposable
    {
        private const int PollInterval = 2000;
        private readonly object _sync = new object();
        private readonly object _connectLock = new object();
        private ConnectEventArgs _args;
        private int _generation;
        private Thread _pollThread;

        /// <summary>The device's identity as ReadId returned it on connecting.</summary>
        protected object _idresponse;

        protected BaseModel(int id)
        {
            Id = id;
        }

        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;

        /// <summary>Raised from worker threads.</summary>
        public event TypedEventHandler<PollStatus> StatusPoll;

        public event EventHandler Disposed;

        public int Id { get; private set; }

        public Connection Connection { get; protected set; }

        public bool Connected
        {
            get
            {
                var connection = Connection;
                return connection != null && connection.Connected;
            }
        }

        /// <summary>Always None: there is no USB driver plugin to lose here.</summary>
        public ConnectError ConnError { get; private set; }

        /// <summary>
        /// Setting it connects on a background thread (again, when the same object is set after
        /// a change); null disconnects at once.
        /// </summary>
        public ConnectEventArgs ConnectionArgs
        {
            get { return _args; }
            set
            {
                int generation;
                lock (_sync)
                {
                    _args = value;
                    generation = ++_generation;
                }
                if (value == null)
                {
                    if (Connection != null)
                        Disconnect();
                    OnConnectionStateChanged(ConnectionState.Disconnected);
                    OnStatusPoll(PollStatus.Offline);
                    return;
                }
                new Thread(() => Connect(value, generation)) { IsBackground = true, Name = "Connect " + Id }.Start();
            }
        }

        public abstract XmlSettings Settings { get; }
        public abstract object this[int index] { get; }
        public abstract string FirmwareVersion { get; }
        public abstract int ChannelCount { get; }

        public abstract IDeviceInfo ReadDeviceInfo();
        public abstract bool WriteDeviceInfo(string serialNumber, string macAddress);

        /// <summary>Closes the model's connection and sets Connection to null.</summary>
        protected abstract void Disconnect();

        /// <summary>Opens a connection, or returns null when it cannot.</summary>
        protected abstract Connection GetConnection(ConnectEventArgs e);

        /// <summary>Asks the connected device for its identity.</summary>
        protected abstract bool ReadId(out object response);

        /// <summary>Reads what the model needs after the device identified itself; false fails the connection.</summary>
        protected abstract bool VerifyConnection();

        /// <summary>Receives every object the connection parses, on its reader thread.</summary>
        protected abstract void OnObjectParsed(object sender, object obj);

        private void Connect(ConnectEventArgs args, int generation)
        {
            lock (_connectLock)
            {
                if (generation != _generation)
                    return;
                if (Connection != null)
                    Disconnect();

                bool ok = false;
                object id = null;
                Connection connection = GetConnection(args);
                if (connection != null)
                {
                    Connection = connection;
                    connection.ObjectParsed += OnObjectParsed;
                    ok = ReadId(out id) && VerifyConnection();
                }

                if (generation != _generation)
                {
                    // Set again or to null meanwhile: this attempt's connection is not wanted.
                    if (Connection == connection && connection != null)
                        Disconnect();
                    return;
                }
                if (!ok)
                {
                    if (Connection != null)
                        Disconnect();
                    OnConnectionStateChanged(ConnectionState.Disconnected);
                    // The port opened but the device did not answer, e.g. at another baud rate.
                    if (connection != null)
                        OnStatusPoll(PollStatus.NotEnabledError);
                    OnStatusPoll(PollStatus.ConnectFail);
                    return;
                }

                _idresponse = id;
                if (args.AutoConnect)
                    SaveAutoConnect(args);
                OnConnectionStateChanged(ConnectionState.Connected);
                OnStatusPoll(PollStatus.OK);
            }
        }

        private void SaveAutoConnect(ConnectEventArgs args)
        {
            AutoConnect ac = Settings.AC;
            ConnectionInfo info = args.ConnectionInfo;
            ac.Enabled = true;
            ac.Type = args.ConnectionType.ToString();
            ac.Address = info.IPAddress == null ? null : info.IPAddress.ToString();
            ac.Port = info.TcpPort;
            ac.ComPort = info.ComPort;
            ac.Baud = (int)info.BaudRate;
            ac.UsbSerial = info.UsbSerialNumber;
            Settings.Save();
        }

        /// <summary>Starts checking the device every two seconds; does nothing when already started.</summary>
        protected void StartPollThread()
        {
            lock (_sync)
            {
                if (_pollThread != null)
                    return;
                _pollThread = new Thread(PollLoop) { IsBackground = true, Name = "Poll " + Id };
                _pollThread.Start();
            }
        }

        protected void StopPollThread()
        {
            lock (_sync)
            {
                _pollThread = null;
                Monitor.PulseAll(_sync);
            }
        }

        private void PollLoop()
        {
            Thread self = Thread.CurrentThread;
            while (true)
            {
                lock (_sync)
                {
                    if (_pollThread == self)
                        Monitor.Wait(_sync, PollInterval);
                    if (_pollThread != self)
                        return;
                }
                Poll();
            }
        }

        /// <summary>
        /// Checks a connection opened through ConnectionArgs: OK when the device answers,
        /// PollFail when it does not, and a lost connection is closed and reported.
        /// </summary>
        private void Poll()
        {
            if (!Monitor.TryEnter(_connectLock))
                return;
            try
            {
                Connection connection = Connection;
                if (_args == null || connection == null)
                    return;
                object id;
                if (ReadId(out id))
                {
                    OnStatusPoll(PollStatus.OK);
                    return;
                }
                if (Connection != connection)
                    return;
                if (!connection.Connected)
                {
                    Disconnect();
                    OnConnectionStateChanged(ConnectionState.Disconnected);
                }
                OnStatusPoll(PollStatus.PollFail);
            }
            finally
            {
                Monitor.Exit(_connectLock);
            }
        }

        private void OnConnectionStateChanged(ConnectionState state)
        {
            var handler = ConnectionStateChanged;
            if (handler != null)
                handler(this, new ConnectionStateEventArgs(state));
        }

        private void OnStatusPoll(PollStatus status)
        {
            var handler = StatusPoll;
            if (handler != null)
                handler(this, status);
        }

        /// <summary>Stops polling, closes a connection opened through ConnectionArgs and raises Disposed.</summary>
        public void Dispose()
        {
            StopPollThread();
            bool owned;
            lock (_sync)
            {
                owned = _args != null;
                _args = null;
                ++_generation;
            }
            if (owned && Connection != null)
                Disconnect();
            Dispose(true);
            var handler = Disposed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
