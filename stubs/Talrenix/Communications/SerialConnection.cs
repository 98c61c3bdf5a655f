// Stand-in for the maker's Talrenix.Communications library: a connection to a device over a serial
// port (System.IO.Ports).
using System;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace Talrenix.Communications
{
    public class SerialConnection : Connection
    {
        /// <summary>How received bytes are handed on; the BufferHandler assembles the frames.</summary>
        public enum ReceiveMode
        {
            CompleteMessage,
        }

        private readonly SerialPort _port;

        public SerialConnection(string portName, SerialBaudRate baudRate, ReceiveMode mode)
            : this(portName, (int)baudRate)
        {
        }

        /// <summary>Opens the port at once; throws when it cannot be opened.</summary>
        protected SerialConnection(string portName, int baudRate)
        {
            _port = new SerialPort(portName, baudRate) { ReadTimeout = 500 };
            Stream stream;
            try
            {
                _port.Open();
                stream = _port.BaseStream;
            }
            catch (IOException)
            {
                // Mono cannot open a pseudo-terminal as a serial port (it fails to set DTR there),
                // so one is read and written as a plain file.
                stream = new PseudoTerminalStream(portName);
            }
            Start(stream);
        }

        protected SerialPort Port
        {
            get { return _port; }
        }

        /// <summary>True when the system lists the port.</summary>
        public static bool PortExists(string portName)
        {
            return Array.IndexOf(SerialPort.GetPortNames(), portName) >= 0;
        }

        protected override void CloseTransport()
        {
            _port.Close();
        }

        public override string ToString()
        {
            return _port.PortName;
        }

        /// <summary>A file stream whose reads time out like a serial port's, so closing ends the reader.</summary>
        private class PseudoTerminalStream : FileStream
        {
            private const short PollIn = 1;

            [StructLayout(LayoutKind.Sequential)]
            private struct PollFd
            {
                public int Fd;
                public short Events;
                public short Revents;
            }

            [DllImport("libc")]
            private static extern int poll(ref PollFd fd, uint count, int timeout);

            public PseudoTerminalStream(string path)
                : base(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1)
            {
            }

            public override int Read(byte[] array, int offset, int count)
            {
                var fd = new PollFd { Fd = (int)SafeFileHandle.DangerousGetHandle(), Events = PollIn };
                if (poll(ref fd, 1, 500) == 0)
                    throw new TimeoutException();
                return base.Read(array, offset, count);
            }
        }
    }
}
