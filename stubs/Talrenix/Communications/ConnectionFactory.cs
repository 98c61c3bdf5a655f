// Stand-in for the maker's Talrenix.Communications library: opens the connections a device model
// asks for.
using System.Net;

namespace Talrenix.Communications
{
    public static class ConnectionFactory
    {
        public static Connection CreateTcpConnection(IPAddress address, int port)
        {
            return new TcpConnection(address, port);
        }

        public static Connection CreateSerialConnection(string portName, SerialBaudRate baudRate, SerialConnection.ReceiveMode mode)
        {
            return new SerialConnection(portName, baudRate, mode);
        }

        public static UsbConnection CreateUsbConnection(string serialNumber)
        {
            return new UsbConnection(serialNumber);
        }
    }
}
