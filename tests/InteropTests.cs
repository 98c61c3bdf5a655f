/*
 * Exercises the automation managers (device, event, popup, profile, language and system) against
 * one device window that the InteropDevice fixture opens once for the whole test class. The
 * fixture starts the UI thread and registers the interop2 switch. It grants the default user Learn
 * and Profiler rights, opens the window and connects its model over TCP on loopback to the
 * StandIn's port. It then blocks until two channels report a mode and a run curve. The tests call
 * the managers from the test thread and reach forms only through Ui.Run. All of them share one
 * window and model, so tests that change popups, the language or files put them back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Talrenix.Cfm.Interop2;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.PcControls;
using Xunit;

namespace ForceView.Tests
{
    /// <summary>
    /// A device window of the running program with the "interop2" switch on, its device connected
    /// to the stand-in, and a default user who may learn and load profiles.
    /// </summary>
    public sealed class InteropDevice : IDisposable
    {
        /// <summary>
        /// Device id given to the model and passed to every manager call; the registry file named
        /// after it is deleted in Dispose.
        /// </summary>
        public const int Id = 91;
        public readonly StandIn Device = new StandIn();
        public readonly CfmDeviceModel Model;
        public readonly DeviceForm Form;

        public InteropDevice()
        {
            // The UI thread must be running before any form is built, and the window is created on
            // it through Ui.Run rather than on the test thread.
            Ui.Start();
            Model = new CfmDeviceModel(Id);
            ForceViewRegistry.Initialize(new[] { "interop2" }, ForceViewRegistry.StartupPath);
            // Rights are granted before Logout, so the default user who is current afterwards may
            // start a learn and load profiles.
            new SystemManager().SetPermission(CfmUser.DefaultUsername, UserPermission.Learn | UserPermission.Profiler);
            new SystemManager().Logout();
            Form = Ui.Run(() =>
            {
                var form = new DeviceForm(Model) { MdiParent = Program.MdiParent };
                form.Show();
                return form;
            });
            // Assigning ConnectionArgs is what starts the connection, here to the StandIn's port
            // on loopback.
            Model.ConnectionArgs = new ConnectEventArgs(ConnectionType.Tcp, new ConnectionInfo(IPAddress.Loopback, Device.Port), true);
            // Blocks until both channels have read back their mode and run curve, so every test
            // starts from a filled model; the channel count and mode checks depend on this.
            Ui.WaitFor(() => Model.ChannelCount == 2 && Model.Channels.All(c => c.Memory.Mode != null && c.Memory.RunCurve != null));
        }

        public void Dispose()
        {
            // Undoes the constructor: closes the window on the UI thread, removes the device's
            // config file under CfmRegistry.DirPath, takes the default user's rights back to None,
            // logs out and stops the StandIn.
            Ui.Run(() => Form.Dispose());
            File.Delete(CfmRegistry.DirPath + Id + ".config");
            new SystemManager().SetPermission(CfmUser.DefaultUsername, UserPermission.None);
            new SystemManager().Logout();
            Device.Dispose();
        }
    }

    /// <summary>The automation managers, called from a thread other than the UI's as another program calls them.</summary>
    public class InteropTests : IClassFixture<InteropDevice>
    {
        private const int Id = InteropDevice.Id;
        private readonly InteropDevice _device;
        /// <summary>
        /// Managers are per test instance, since xUnit builds a new InteropTests for each fact,
        /// while the device fixture is shared by all of them.
        /// </summary>
        private readonly DeviceManager _devices = new DeviceManager();
        private readonly EventManager _events = new EventManager();

        public InteropTests(InteropDevice device)
        {
            _device = device;
        }

        [Fact]
        public void DeviceListAndChannelDataComeFromTheConnectedDevice()
        {
            int[] ids;
            string[] descriptions;
            _devices.GetDeviceList(out ids, out descriptions);
            int count, mode;
            bool connected, pass;
            string peak, hRegion, vRegion;
            _devices.GetChannelCount(Id, out count);
            _devices.GetDeviceState(Id, out connected);
            // Channel numbers given to the managers are 1-based: channel 2 is the model's
            // Channels[1], as the profile test also shows.
            _devices.GetChannelData(Id, 2, out mode, out pass, out peak, out hRegion, out vRegion);

            // Descriptions line up with ids by position, so the one checked is at the index of Id
            // in ids.
            Assert.Equal(_device.Model.ToString(), descriptions[Array.IndexOf(ids, Id)]);
            Assert.Equal(2, count);
            Assert.True(connected);
            Assert.Equal("127.0.0.1", _devices.GetConnectionInfo(Id));
            Assert.Equal((int)Mode.Run, mode);
            // Peak comes back as text; an empty or non-numeric value makes int.Parse throw instead
            // of failing the assertion.
            Assert.True(int.Parse(peak) > 0);
        }

        /// <summary>Takes events from the queue, up to 20 s, until this one of the device and channel comes.</summary>
        private void WaitForEvent(EventCode wanted, int wantedId, int wantedChannel)
        {
            // Each pass waits on this named handle for at most one second before polling the queue
            // again.
            var queued = EventWaitHandle.OpenExisting(_events.HandleName);
            DateTime end = DateTime.Now.AddSeconds(20);
            EventCode code = EventCode.None;
            int id = 0, channel = 0;
            // Events that don't match are taken and dropped, so an earlier event of another kind
            // can't hold up the wanted one; when the 20 s run out, the loop ends and the last code
            // read is compared.
            while (!(code == wanted && id == wantedId && channel == wantedChannel) && DateTime.Now < end)
            {
                queued.WaitOne(1000);
                _events.GetEventCode(out code, out id, out channel);
            }
            Assert.Equal(wanted, code);
        }

        [Fact]
        public void LearnStartedThroughTheDeviceManagerEndsInLearnSuccess()
        {
            Assert.True(_devices.StartLearn(Id, 1));

            // IsLearned is checked only after LearnSuccess for this device and channel 1 has come.
            WaitForEvent(EventCode.LearnSuccess, Id, 1);
            Assert.True(_devices.IsLearned(Id, 1));
        }

        /// <summary>View, Popup Mode is reported as EnterPopupMode, and a mini view's expand button as ShowFormClick.</summary>
        [Fact]
        public void PopupModeEnteredAndLeftIsReported()
        {
            Ui.Run(() => ((MainForm)Program.MdiParent).PerformPopup());
            // Popup mode events carry no device or channel, which is why they are awaited with id
            // and channel 0.
            WaitForEvent(EventCode.EnterPopupMode, 0, 0);

            // The expand button is taken from the first visible popup form.
            Ui.Run(() => Ui.Find<Button>(Application.OpenForms.OfType<PopupForm>().First(f => f.Visible), "_btnExpand").PerformClick());
            WaitForEvent(EventCode.ShowFormClick, 0, 0);
        }

        [Fact]
        public void PopupMovedAndRenamedThroughThePopupManager()
        {
            var popups = new PopupManager();
            int before = popups.PopupCount;
            popups.Show(Id, 1);
            try
            {
                popups.SetLocation(Id, 1, new Point(40, 50));
                popups.SetName(Id, 1, "Press 7");

                Assert.Equal(before + 1, popups.PopupCount);
                Assert.Equal(new Point(40, 50), popups.GetLocation(Id, 1));
                // Moving the popup through the manager also stores the location in channel 1's
                // registry, which is Channels[0].
                Assert.Equal(new Point(40, 50), _device.Model.Channels[0].Registry.PopupLocation);
                Assert.Equal("Press 7", popups.GetName(Id, 1));
                // Single assumes this is the only visible popup at this point.
                Assert.Equal("Press 7", Ui.Run(() => Application.OpenForms.OfType<PopupForm>().Single(f => f.Visible).Text));
            }
            finally
            {
                // Hidden in finally so a failed assertion leaves no popup open for the other tests
                // that share the window; the count must then be back at its starting value.
                popups.Hide(Id, 1);
            }
            Assert.Equal(before, popups.PopupCount);
        }

        [Fact]
        public void ProfileLoadedThroughTheProfileManagerIsReportedBack()
        {
            var profiles = new ProfileManager();
            // A unique temp path that doesn't exist yet, so LoadProfile is given a missing file.
            string path = Path.Combine(Path.GetTempPath(), "interop-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                CfmChannel second = _device.Model.Channels[1];
                // Channel 2 is learned and its learn curve awaited first, because the profile made
                // for the missing file is built from that curve.
                Assert.True(second.Learn());
                Ui.WaitFor(() => second.Memory.LearnCurve != null);
                Assert.Equal(LoadProfileError.None, profiles.LoadProfile(path, Id, 2));

                // The missing profile is made with the learn curve of its own channel.
                CfmFiles.LoadSettings(path, 2, out string hex, out ICurveResponse learn, out IChannelSettings cs, out HardwareSettings hs, out IDeviceSettings ds);
                Assert.Equal(2, learn.Channel);
                Assert.Equal(path, profiles.GetLoadedProfile(Id, 2));
                Assert.Equal(path, Interop2.IsProfileLoaded(_device.Model.Channels[1]));
                // An unknown device id such as 999 is reported as InvalidId.
                Assert.Equal(LoadProfileError.InvalidId, profiles.LoadProfile(path, 999, 1));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LanguageSetIsReadBackAndShownInTheWindows()
        {
            var languages = new LanguageManager();
            // Writing a German strings file beside the test binaries, holding one key, is enough
            // to make de appear in the language list.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Strings", "ForceView.de.txt");
            File.WriteAllText(file, "DF_Device=Gerät\n");
            try
            {
                Assert.Contains("de", languages.GetLanguages());
                Assert.True(languages.SetLanguage("de"));

                Assert.Equal("de", languages.GetCurrentLanguage());
                // The window title is the DF_Device string followed by the id, so after switching
                // it contains "Gerät 91".
                Assert.Contains("Gerät " + Id, Ui.Run(() => _device.Form.Text));
            }
            finally
            {
                // Put back to en in finally so later tests see the same strings as before.
                languages.SetLanguage("en");
                File.Delete(file);
            }
        }

        [Fact]
        public void SetPermissionOnAnUnknownUserReturnsFalse()
        {
            Assert.False(new SystemManager().SetPermission("nobody", UserPermission.Learn));
        }
    }
}
