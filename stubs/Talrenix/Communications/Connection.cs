// Stand-in for the maker's Talrenix.Communications library: a connection to a device over a
// byte stream. A reader thread hands every received chunk to the BufferHandler, raises
// ObjectParsed for each object it yields and completes the pending instruction whose predicate
// accepts one. The transports (TCP, serial, USB) derive from it and supply the stream.
using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace Talrenix.Communications
{
    public class BufferEventArgs : EventArgs
    {
        public BufferEventArgs(byte[] bytes, int offset, int count)
        {
            Bytes = bytes;
            Offset = offset;
            Count = count;
        }

        public byte[] Bytes { get; private set; }
        public int Offset { get; private set; }
        public int Count { get; private set; }
    }

    /// <summary>Parses received bytes; the connection enumerates what it returns.</summary>
    public delegate IEnumerable BufferEventHandler(object sender, BufferEventArgs e);

    /// <summary>First byte of a frame: binary frames start with 0x01, network-style text replies with 0x03.</summary>
    public enum Commands : byte
    {
        Binary = 0x01,
        Text = 0x03,
    }

    public abstract class Connection : IDisposable
    {
        private readonly ByteBuilder _builder = new ByteBuilder();
        private readonly object _processLock = new object();
        private readonly object _pendingLock = new object();
        private readonly object _writeLock = new object();
        private Instruction _pending;
        private ManualResetEvent _answered;
        private Stream _stream;
        private Thread _reader;
        private volatile bool _open;

        protected Connection()
        {
            ReceiveTimeout = 5000;
            SendTimeout = 5000;
        }

        public event EventHandler<BufferEventArgs> RawDataReceived;
        public event EventHandler<BufferEventArgs> RawDataSent;
        public event TypedEventHandler<object> ObjectParsed;

        public ByteBuilder Builder
        {
            get { return _builder; }
        }

        public BufferEventHandler BufferHandler { get; set; }

        /// <summary>Milliseconds Process waits for the reply.</summary>
        public int ReceiveTimeout { get; set; }

        public int SendTimeout { get; set; }

        /// <summary>False once the stream is closed or the device has gone away.</summary>
        public bool Connected
        {
            get { return _open; }
        }

        /// <summary>Starts reading the opened transport's stream.</summary>
        protected void Start(Stream stream)
        {
            _stream = stream;
            _open = true;
            _reader = new Thread(ReadLoop);
            _reader.IsBackground = true;
            _reader.Name = "Connection " + this;
            _reader.Start();
        }

        /// <summary>
        /// Sends the instruction and waits until its predicate accepts a reply or ReceiveTimeout
        /// passes. One instruction is pending at a time.
        /// </summary>
        public ProcessError Process(Instruction instruction)
        {
            lock (_processLock)
            {
                if (!_open)
                    return ProcessError.NotConnected;

                using (var answered = new ManualResetEvent(false))
                {
                    lock (_pendingLock)
                    {
                        _pending = instruction;
                        _answered = answered;
                    }
                    try
                    {
                        if (!SendPacket(instruction.Command))
                            return ProcessError.SendFailed;
                        return answered.WaitOne(ReceiveTimeout) ? ProcessError.Nothing : ProcessError.Timeout;
                    }
                    finally
                    {
                        lock (_pendingLock)
                        {
                            _pending = null;
                            _answered = null;
                        }
                    }
                }
            }
        }

        /// <summary>Writes the bytes without waiting for a reply.</summary>
        public bool SendPacket(byte[] data)
        {
            if (!_open || data == null)
                return false;
            try
            {
                lock (_writeLock)
                {
                    _stream.Write(data, 0, data.Length);
                    _stream.Flush();
                }
            }
            catch (Exception)
            {
                return false;
            }
            var handler = RawDataSent;
            if (handler != null)
                handler(this, new BufferEventArgs(data, 0, data.Length));
            return true;
        }

        private void ReadLoop()
        {
            var buffer = new byte[4096];
            while (_open)
            {
                int count;
                try
                {
                    count = _stream.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    break;
                }
                if (count <= 0)
                    break;

                var chunk = new byte[count];
                Array.Copy(buffer, chunk, count);
                OnReceived(new BufferEventArgs(chunk, 0, count));
            }
            _open = false;
        }

        private void OnReceived(BufferEventArgs e)
        {
            var raw = RawDataReceived;
            if (raw != null)
                raw(this, e);

            var parse = BufferHandler;
            if (parse == null)
                return;
            try
            {
                foreach (object parsed in parse(this, e))
                    Dispatch(parsed);
            }
            catch (Exception)
            {
                // A frame the parser cannot handle is dropped; the connection keeps reading.
            }
        }

        private void Dispatch(object parsed)
        {
            var handler = ObjectParsed;
            if (handler != null)
                handler(this, parsed);

            lock (_pendingLock)
            {
                if (_pending == null || _pending.Handler == null)
                    return;
                if (_pending.Handler(this, new ResponseEventArgs { Instruction = _pending, Object = parsed }))
                {
                    _answered.Set();
                    _pending = null;
                }
            }
        }

        /// <summary>Closes the transport; the reader thread ends with it.</summary>
        public virtual void Dispose()
        {
            _open = false;
            if (_stream != null)
            {
                try { _stream.Close(); }
                catch (Exception) { }
            }
            CloseTransport();
        }

        /// <summary>Releases what the transport holds beside its stream.</summary>
        protected virtual void CloseTransport()
        {
        }

        /// <summary>
        /// Checks the checksum character of a text frame, the one before its CR, against the
        /// characters in front of it.
        /// </summary>
        public static bool DefaultTextChecksum(byte[] frame)
        {
            if (frame == null || frame.Length < 3)
                return false;
            string text = CommOps.GetString(frame, 0, frame.Length - 2);
            return frame[frame.Length - 2] == Instruction.GetChecksum(text);
        }

        /// <summary>The last byte of a binary frame is the low byte of the sum of all bytes before it.</summary>
        public static bool DefaultBinaryChecksum(byte[] frame)
        {
            if (frame == null || frame.Length < 2)
                return false;
            int sum = 0;
            for (int i = 0; i < frame.Length - 1; ++i)
                sum += frame[i];
            return frame[frame.Length - 1] == (byte)sum;
        }
    }
}
