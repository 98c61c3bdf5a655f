// Stand-in for the maker's Talrenix.Communications library: what a device model is told to connect
// to, and the connection state it reports.
using System;
using System.Net;
using Talrenix.Utilities;

namespace Talrenix.Communications
{
    public enum ConnectionType
    {
        Serial,
        Tcp,
        Ethernet = Tcp,
        TcpPolling,
        Usb,
        USB = Usb,
        Pci,
    }

    public enum SerialBaudRate
    {
        Rate57600 = 57600,
        Rate115200 = 115200,
    }

    public enum ConnectError
    {
        None,
        BadPluginInfo,
    }

    /// <summary>The endpoint of a connection: a serial port, a USB serial number or an IP address and port.</summary>
    public class ConnectionInfo
    {
        public ConnectionInfo(string comPort, SerialBaudRate baudRate)
        {
            ComPort = comPort;
            BaudRate = baudRate;
        }

        public ConnectionInfo(string usbSerialNumber, int baudRate)
        {
            UsbSerialNumber = usbSerialNumber;
            BaudRate = (SerialBaudRate)baudRate;
        }

        public ConnectionInfo(IPAddress address, int port)
        {
            IPAddress = address;
            TcpPort = port;
        }

        public IPAddress IPAddress { get; set; }
        public int TcpPort { get; set; }
        public string ComPort { get; set; }
        public SerialBaudRate BaudRate { get; set; }
        public string UsbSerialNumber { get; set; }
    }

    public class ConnectEventArgs : EventArgs
    {
        /// <param name="autoConnect">Whether a successful connection becomes the device's auto-connect record.</param>
        public ConnectEventArgs(ConnectionType type, ConnectionInfo info, bool autoConnect)
        {
            ConnectionType = type;
            ConnectionInfo = info;
            AutoConnect = autoConnect;
        }

        public ConnectionType ConnectionType { get; private set; }
        public ConnectionInfo ConnectionInfo { get; private set; }
        public bool AutoConnect { get; private set; }
    }

    public class ConnectionStateEventArgs : EventArgs
    {
        public ConnectionStateEventArgs(ConnectionState state)
        {
            ConnectionState = state;
        }

        public ConnectionState ConnectionState { get; private set; }
    }

    /// <summary>A TCP line of a connection list file.</summary>
    public class TcpDescriptor
    {
        public TcpDescriptor(string address, int port)
        {
            Address = address;
            Port = port;
        }

        public string Address { get; private set; }
        public int Port { get; private set; }
    }

    /// <summary>A serial line of a connection list file.</summary>
    public class SerialDescriptor
    {
        public SerialDescriptor(string port, SerialBaudRate baudRate)
        {
            Port = port;
            BaudRate = baudRate;
        }

        public string Port { get; private set; }
        public SerialBaudRate BaudRate { get; private set; }
    }
}
