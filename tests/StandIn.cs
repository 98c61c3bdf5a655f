using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;

namespace ForceView.Tests
{
    /// <summary>
    /// Runs the device stand-in (stubs/CfmDevice) as a child process with a 200 ms press cycle,
    /// optionally serving one end of a socat pty pair whose other end is SerialPath; kills both on
    /// Dispose.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly BlockingCollection<string> _output = new BlockingCollection<string>();
        private Process _device;
        private Process _socat;

        /// <param name="options">More command-line options, e.g. " --sweep 8".</param>
        public StandIn(bool serial = false, string options = "")
        {
            try
            {
                string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(StandIn).Assembly.CodeBase).LocalPath), "../../../stubs/CfmDevice/bin/Debug/CfmDevice.exe");
                string dir = Path.Combine(Path.GetTempPath(), "cfm-pty-" + Guid.NewGuid().ToString("N"));
                string end = Path.Combine(dir, "device");
                _device = Start("mono", exe + " --interval 200 --port 0" + options + (serial ? " --serial " + end : ""));
                _device.OutputDataReceived += (s, e) => _output.Add(e.Data);
                _device.BeginOutputReadLine();
                string line = WaitFor("listening on");
                Port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
                if (serial)
                {
                    Directory.CreateDirectory(dir);
                    SerialPath = Path.Combine(dir, "pc");
                    _socat = Start("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", end, SerialPath));
                    WaitFor(end + " connected");
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public int Port { get; private set; }

        /// <summary>The PC's end of the pty pair.</summary>
        public string SerialPath { get; private set; }

        private static Process Start(string file, string args)
        {
            return Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
        }

        /// <summary>Waits up to 20 s for the stand-in to print a line containing the text.</summary>
        public string WaitFor(string text)
        {
            string line;
            do
            {
                if (!_output.TryTake(out line, 20000) || line == null)
                    throw new TimeoutException("The device stand-in did not print " + text);
            }
            while (!line.Contains(text));
            return line;
        }

        public void Dispose()
        {
            foreach (Process process in new[] { _device, _socat })
            {
                if (process != null && !process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
            if (SerialPath != null)
                Directory.Delete(Path.GetDirectoryName(SerialPath), true);
        }
    }
}
