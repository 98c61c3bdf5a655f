// Stand-in for the maker's Talrenix.Communications library: a connection to a device over TCP.
using System;
using System.Net;
using System.Net.Sockets;

namespace Talrenix.Communications
{
    /// <summary>
    /// Connects within five seconds, or closes the client and rethrows, then passes the client's
    /// network stream to Start.
    /// </summary>
    public class TcpConnection : Connection
    {
        private const int ConnectTimeout = 5000;
        private readonly TcpClient _client = new TcpClient();
        private readonly IPEndPoint _endPoint;

        /// <summary>Connects at once; throws when nothing answers within five seconds.</summary>
        public TcpConnection(IPAddress address, int port)
        {
            _endPoint = new IPEndPoint(address, port);
            try
            {
                IAsyncResult result = _client.BeginConnect(address, port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(ConnectTimeout))
                    throw new TimeoutException("No answer from " + _endPoint);
                _client.EndConnect(result);
            }
            catch
            {
                _client.Close();
                throw;
            }
            Start(_client.GetStream());
        }

        protected override void CloseTransport()
        {
            _client.Close();
        }

        public override string ToString()
        {
            return _endPoint.ToString();
        }
    }
}
