/*
 * Checks CfmDeviceModel and CfmChannel against a StandIn device over TCP, serial and USB
 * connections. Each test creates both in using blocks and connects by setting ConnectionArgs.
 * Results arrive from the model's and channel's events, so tests wait on BlockingCollection queues
 * with a 20-second limit. Every model uses the same Id, and Dispose removes that model's registry
 * file after each test.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.Utilities;
using Xunit;

namespace ForceView.Tests
{
    /// <summary>CfmDeviceModel and CfmChannel against the device stand-in, as the device window uses them.</summary>
    public class DeviceTests : IDisposable
    {
        private const int Id = 90;
        /// <summary>
        /// Milliseconds that each wait on an event queue may take before the test fails.
        /// </summary>
        private const int Timeout = 20000;

        public DeviceTests()
        {
            Ui.Start();
        }

        /// <summary>Drops the model's registry file, so the program does not open the device at its next start.</summary>
        public void Dispose()
        {
            // File.Delete does nothing when the file is missing, so tests that never saved the
            // model pass through. The name is a plain concatenation of DirPath, the Id and
            // ".config".
            File.Delete(CfmRegistry.DirPath + Id + ".config");
        }

        private static ConnectEventArgs Tcp(int port)
        {
            return new ConnectEventArgs(ConnectionType.Tcp, new ConnectionInfo(IPAddress.Loopback, port), true);
        }

        /// <summary>Sets ConnectionArgs and returns the state the model reports first.</summary>
        private static ConnectionState Connect(CfmDeviceModel model, ConnectEventArgs args)
        {
            // Subscribes before setting ConnectionArgs, so the first state change cannot be
            // missed. The handler is never removed, so a second call on the same model gets a new
            // queue and sees only states raised after it subscribed.
            var states = new BlockingCollection<ConnectionState>();
            model.ConnectionStateChanged += (s, e) => states.Add(e.ConnectionState);
            // Setting ConnectionArgs starts the connection; setting it to null disconnects, as
            // DisconnectClosesTheConnection uses.
            model.ConnectionArgs = args;
            ConnectionState state;
            Assert.True(states.TryTake(out state, Timeout), "no connection state");
            return state;
        }

        /// <summary>Puts the channel in Learn and waits until the stand-in reports it learned.</summary>
        private static void Learn(CfmChannel chan)
        {
            // Both outcomes feed one queue, so the wait ends on whichever comes first; Learn
            // returning true only shows that the request was accepted.
            var learned = new BlockingCollection<bool>();
            chan.Learned += (s, e) => learned.Add(true);
            chan.LearnFailed += (s, e) => learned.Add(false);
            Assert.True(chan.Learn());
            bool ok;
            Assert.True(learned.TryTake(out ok, Timeout), "no learn result");
            Assert.True(ok);
        }

        [Fact]
        public void ConnectsOverTcpAndReadsIdAndSettings()
        {
            using (var device = new StandIn())
            using (var model = new CfmDeviceModel(Id))
            {
                Assert.Equal(ConnectionState.Connected, Connect(model, Tcp(device.Port)));

                Assert.Equal(CfmType.Cfm4000, model.CfmType);
                Assert.StartsWith("4.00", model.FirmwareVersion);
                Assert.Equal(2, model.Memory.DeviceSettings.ActiveChannels);
                Assert.Equal(2, model.ChannelCount);
                // Channels[1] is the second channel, so its settings report Channel 2.
                IChannelSettings cs = model.Channels[1].ReadChannelSettings();
                Assert.Equal(2, cs.Channel);
                Assert.Equal(20000u, cs.SensorRange);
            }
        }

        [Fact]
        public void WrittenChannelSettingReadsBack()
        {
            using (var device = new StandIn())
            using (var model = new CfmDeviceModel(Id))
            {
                Assert.Equal(ConnectionState.Connected, Connect(model, Tcp(device.Port)));
                CfmChannel chan = model.Channels[0];
                IChannelSettings cs = chan.ReadChannelSettings();
                cs.TolGPeakUpper = 123;

                Assert.True(model.Write(cs));

                // Reads back from the device rather than from cs, so the check covers the write
                // itself.
                Assert.Equal(123, (int)chan.ReadChannelSettings().TolGPeakUpper);
            }
        }

        [Fact]
        public void LearnedChannelHasItsLearnCurve()
        {
            using (var device = new StandIn())
            using (var model = new CfmDeviceModel(Id))
            {
                Assert.Equal(ConnectionState.Connected, Connect(model, Tcp(device.Port)));
                CfmChannel chan = model.Channels[0];
                chan.ReadChannelSettings();

                Learn(chan);

                Assert.Equal("CL", chan.Memory.LearnCurve.Command);
                Assert.NotEmpty(chan.Memory.LearnCurve.Data);
                Assert.Equal(Mode.NoLearn, chan.Memory.Mode.Mode);
            }
        }

        [Fact]
        public void RunCurvesAreJudgedAgainstThePeakTolerances()
        {
            using (var device = new StandIn())
            using (var model = new CfmDeviceModel(Id))
            {
                Assert.Equal(ConnectionState.Connected, Connect(model, Tcp(device.Port)));
                CfmChannel chan = model.Channels[0];
                IChannelSettings cs = chan.ReadChannelSettings();
                cs.TolGPeakLower = 20;
                cs.TolGPeakUpper = 20;
                Assert.True(model.Write(cs));
                Learn(chan);
                var runs = new BlockingCollection<Tuple<bool, ICurveResponse>>();
                chan.Run += (s, e) => runs.Add(Tuple.Create(true, chan.Memory.RunCurve));
                chan.RunFailed += (s, e) => runs.Add(Tuple.Create(false, chan.Memory.RunCurve));

                bool passed = false, failed = false;
                Tuple<bool, ICurveResponse> run;
                // Takes run results until both a passing and a failing curve have been seen, or
                // until no result arrives within Timeout.
                while (!(passed && failed) && runs.TryTake(out run, Timeout))
                {
                    ICurveResponse curve = run.Item2;
                    // A run passes exactly when its peak lies within the curve's own lower and
                    // upper peak limits, inclusive; both the raised event and TestResult must
                    // agree with that.
                    bool inside = curve.ActPeak >= curve.TolGPeakCoL && curve.ActPeak <= curve.TolGPeakCoU;
                    Assert.Equal(inside, run.Item1);
                    Assert.Equal(inside, curve.TestResult == TestResult.Normal);
                    passed |= run.Item1;
                    failed |= !run.Item1;
                }
                Assert.True(passed && failed, "no passing and failing run curves");
            }
        }

        [Fact]
        public void DisconnectClosesTheConnection()
        {
            using (var device = new StandIn())
            using (var model = new CfmDeviceModel(Id))
            {
                Assert.Equal(ConnectionState.Connected, Connect(model, Tcp(device.Port)));
                // Kept so the test can check that this connection object itself is closed after
                // disconnecting.
                Connection connection = model.Connection;

                Assert.Equal(ConnectionState.Disconnected, Connect(model, null));

                Assert.False(model.Connected);
                Assert.False(connection.Connected);
                // Reading settings without a connection yields null.
                Assert.Null(model.Channels[0].ReadChannelSettings());
            }
        }

        [Fact]
        public void ConnectingWhereNothingListensFails()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once, so nothing
            // listens there.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var model = new CfmDeviceModel(Id))
            {
                var status = new BlockingCollection<PollStatus>();
                model.StatusPoll += (s, e) => status.Add(e);

                Assert.Equal(ConnectionState.Disconnected, Connect(model, Tcp(port)));

                PollStatus first;
                // The poll status reports the failure as well, with ConnectFail first.
                Assert.True(status.TryTake(out first, Timeout));
                Assert.Equal(PollStatus.ConnectFail, first);
                Assert.False(model.Connected);
            }
        }

        [Fact]
        public void ConnectsOverSerial()
        {
            using (var device = new StandIn(true))
            using (var model = new CfmDeviceModel(Id))
            {
                var args = new ConnectEventArgs(ConnectionType.Serial, new ConnectionInfo(device.SerialPath, SerialBaudRate.Rate115200), true);

                Assert.Equal(ConnectionState.Connected, Connect(model, args));

                Assert.IsType<SerialConnection>(model.Connection);
                Assert.NotNull(model.Channels[0].ReadChannelSettings());
            }
        }

        [Fact]
        public void ConnectsOverUsb()
        {
            using (var device = new StandIn(true))
            using (var model = new CfmDeviceModel(Id))
            {
                // Set before GetDevices, which the test expects to list the StandIn's serial path
                // as a USB device; the listed serial number is then used to connect.
                Environment.SetEnvironmentVariable("FTDI_DEVICES", "CFM1=" + device.SerialPath);
                FT_DeviceInfo usb = UsbConnection.GetDevices()[0];

                Assert.Equal(ConnectionState.Connected, Connect(model, new ConnectEventArgs(ConnectionType.Usb, new ConnectionInfo(usb.SerialNumber, 115200), true)));

                Assert.IsType<UsbConnection>(model.Connection);
                Assert.NotNull(model.Channels[0].ReadChannelSettings());
                Environment.SetEnvironmentVariable("FTDI_DEVICES", null);
            }
        }
    }
}
