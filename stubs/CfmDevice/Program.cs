// Stand-in for a force-monitor device (the CFM hardware): the command line, the TCP and serial
// transports and the text framing of requests and replies.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CfmDevice
{
    /// <summary>
    /// Parses option pairs and exits with code 2 and a usage line on any unknown, missing,
    /// unparsable or out-of-range value. It then builds a Device, listens on loopback TCP (port 0
    /// lets the system choose, and the chosen port is printed) and runs Device.Run on a background
    /// thread. If a serial path is given, it reopens that path one second after each session ends
    /// or fails to open. Each connection gets a Link, whose writer thread drains a bounded queue.
    /// Its reader cuts a frame at each CR from the last 0x02 before it, checks the checksum (the
    /// low six bits of the character sum, OR 0x20) and passes the command and data to
    /// Device.Handle. On disconnect the link is detached before its queue is closed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int model = 4000, channels = 2, port = 0, interval = 1000, sweep = 0;
            string serial = null, analysis = "peak";
            try
            {
                for (int i = 0; i < args.Length; i += 2)
                {
                    string value = args[i + 1];
                    switch (args[i])
                    {
                        case "--model": model = int.Parse(value); break;
                        case "--channels": channels = int.Parse(value); break;
                        case "--port": port = int.Parse(value); break;
                        case "--serial": serial = value; break;
                        case "--interval": interval = int.Parse(value); break;
                        case "--sweep": sweep = int.Parse(value); break;
                        case "--analysis": analysis = value; break;
                        default: throw new ArgumentException(args[i]);
                    }
                }
                if (model != 2100 && model != 4000 || channels < 1 || channels > 15 || interval < 2 || sweep < 0 || sweep == 1 || analysis != "peak" && analysis != "region")
                    throw new ArgumentException();
            }
            catch (Exception)
            {
                Console.Error.WriteLine("usage: CfmDevice.exe [--model 2100|4000] [--channels 1-15] [--port P] [--serial PATH] [--interval MS] [--sweep STROKES] [--analysis peak|region]");
                return 2;
            }

            var device = new Device(model, channels, interval, sweep, analysis == "region");
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("CFM {0} stand-in, {1} channels, listening on 127.0.0.1:{2}", model, channels, ((IPEndPoint)listener.LocalEndpoint).Port);
            if (serial != null)
                new Thread(() => ServeSerial(device, serial)) { IsBackground = true }.Start();
            new Thread(device.Run) { IsBackground = true }.Start();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => { using (client) Serve(device, client.GetStream(), "tcp " + client.Client.RemoteEndPoint); }) { IsBackground = true }.Start();
            }
        }

        static void ServeSerial(Device device, string path)
        {
            while (true)
            {
                try
                {
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
                        Serve(device, stream, path);
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0}: {1}", path, e.Message);
                }
                Thread.Sleep(1000);
            }
        }

        static void Serve(Device device, Stream stream, string name)
        {
            var link = new Link(stream);
            Console.WriteLine("{0} connected", name);
            device.Attach(link);
            try
            {
                link.Run(device);
            }
            catch (IOException)
            {
            }
            finally
            {
                device.Detach(link);
                link.Close();
                Console.WriteLine("{0} disconnected", name);
            }
        }
    }

    /// <summary>
    /// One connection to the PC. Requests are 0x02, command and id ("FF", serial style) or id (a
    /// run of 'F') and command (network style), data, checksum character and CR; replies go back
    /// in the style of the request.
    /// </summary>
    public class Link
    {
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        readonly Stream _stream;
        readonly BlockingCollection<byte[]> _out = new BlockingCollection<byte[]>(64);

        public Link(Stream stream)
        {
            _stream = stream;
            new Thread(Write) { IsBackground = true }.Start();
        }

        public bool Network { get; private set; }

        /// <summary>Set by the first request: frames the device sends unasked go only to links the PC has spoken on.</summary>
        public bool Active { get; private set; }

        public static char Checksum(string text)
        {
            int sum = 0;
            foreach (char c in text)
                sum += c;
            return (char)((sum & 0x3F) | 0x20);
        }

        public void Text(string command, string data)
        {
            string frame = Network ? "\u0003FFFFFF" + command + data : "\u0002" + command + "FF" + data;
            Send(Latin1.GetBytes(frame + Checksum(frame) + "\r"));
        }

        /// <summary>
        /// Queues a frame for the writer thread, so a PC that stops reading (a closed pty end)
        /// never blocks the device; when the queue is full the frame is lost.
        /// </summary>
        public void Send(byte[] bytes)
        {
            _out.TryAdd(bytes);
        }

        void Write()
        {
            try
            {
                foreach (var bytes in _out.GetConsumingEnumerable())
                {
                    _stream.Write(bytes, 0, bytes.Length);
                    _stream.Flush();
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        public void Run(Device device)
        {
            var pending = new List<byte>();
            var chunk = new byte[4096];
            int count;
            while ((count = _stream.Read(chunk, 0, chunk.Length)) > 0)
            {
                for (int i = 0; i < count; i++)
                    pending.Add(chunk[i]);
                int end;
                while ((end = pending.IndexOf(0x0D)) >= 0)
                {
                    int start = pending.LastIndexOf(0x02, end);
                    if (start >= 0)
                        Receive(device, Latin1.GetString(pending.GetRange(start, end - start + 1).ToArray()));
                    pending.RemoveRange(0, end + 1);
                }
            }
        }

        /// <summary>Ends the writer thread once the device no longer sends to this link.</summary>
        public void Close()
        {
            _out.CompleteAdding();
        }

        void Receive(Device device, string frame)
        {
            string body = frame.Substring(1, Math.Max(0, frame.Length - 3));
            int ids = 0;
            while (ids < body.Length && body[ids] == 'F')
                ids++;
            int cmd = ids > 0 ? ids : 0, data = ids > 0 ? ids + 2 : 4;
            if (body.Length < data || frame[frame.Length - 2] != Checksum(frame.Substring(0, frame.Length - 2)))
            {
                Console.WriteLine("dropped malformed frame {0}", frame.Replace("\x02", "<STX>").Replace("\r", "<CR>"));
                return;
            }
            Network = ids > 0;
            Active = true;
            device.Handle(this, body.Substring(cmd, 2), body.Substring(data));
        }
    }
}
