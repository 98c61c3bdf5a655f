using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Talrenix.Cfm.Controls;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Xunit;

namespace ForceView.Tests
{
    /// <summary>The monitor windows of the Tools menu, on the first device window connected to the device stand-in.</summary>
    public class MonitorTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly StandIn _device = new StandIn();
        private readonly MainForm _main;
        private readonly DeviceForm _form;
        private readonly CfmDeviceModel _model;

        public MonitorTests()
        {
            _main = Ui.Start();
            SetUser(CfmUser.DefaultUsername);
            _form = Ui.Run(() => _main.MdiChildren.OfType<DeviceForm>().First());
            // Activating the window makes it the active MDI child before any menu command is
            // clicked.
            Ui.Run(() => _form.Activate());
            // CurrentModel is not public, so it is read through reflection with the Private flags.
            _model = Ui.Run(() => (CfmDeviceModel)typeof(DeviceForm).GetProperty("CurrentModel", Private).GetValue(_form));
        }

        /// <summary>Closes the monitor windows, disconnects the device window and signs out.</summary>
        public void Dispose()
        {
            Ui.Run(() =>
            {
                // ToArray takes a snapshot first, because disposing a form changes OpenForms while
                // it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Owner == _main).ToArray())
                    f.Dispose();
            });
            // The disconnect runs under the administrator. The default user is then signed in
            // again, so the next test starts as the constructor expects.
            SetUser(CfmUser.AdminUsername);
            // A null ConnectionArgs means no test connected, so there is nothing to close.
            if (_model.ConnectionArgs != null)
                Ui.Run(() => typeof(DeviceForm).GetMethod("OnCommClose", Private).Invoke(_form, new object[] { null, EventArgs.Empty }));
            SetUser(CfmUser.DefaultUsername);
            _device.Dispose();
        }

        private static void SetUser(string name)
        {
            // The user is looked up by name alone and handed to Program's private static SetUser.
            Ui.Run(() => typeof(Program).GetMethod("SetUser", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Program.UserDatabase.GetUser(name) }));
        }

        private void Connect()
        {
            var args = new ConnectEventArgs(ConnectionType.Tcp, new ConnectionInfo(IPAddress.Loopback, _device.Port), true);
            Ui.Run(() => typeof(DeviceForm).GetMethod("SetConnection", Private, null, new[] { typeof(CfmDeviceModel), typeof(ConnectEventArgs), typeof(bool) }, null)
                .Invoke(_form, new object[] { _model, args, true }));
            // Connect only returns once both channels exist and have read their channel settings.
            Ui.WaitFor(() => _model.ChannelCount == 2 && _model.Channels.All(c => c.Memory.ChannelSettings != null));
        }

        /// <summary>Clicks the command of the Tools, Monitor menu without waiting.</summary>
        private void Command(string key)
        {
            Ui.Post(() =>
            {
                var tools = (ToolStripMenuItem)typeof(MainForm).GetField("_mTools", Private).GetValue(_main);
                var monitor = tools.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "&Monitor");
                // Items are matched on the start of their text, using the localized resource
                // string, since the menu text may carry more after it.
                monitor.DropDownItems.Cast<ToolStripItem>().First(i => i.Text.StartsWith(Program.RM.GetString(key))).PerformClick();
            });
        }

        /// <summary>Answers the sign-in the privilege check asks for with the administrator.</summary>
        private static void SignInAsAdmin()
        {
            // Blocks until the sign-in form that the privilege check opens appears.
            SignInForm form = Ui.WaitForForm<SignInForm>();
            Ui.Run(() =>
            {
                Field<TextBox>(form, "_txtUser").Text = CfmUser.AdminUsername;
                Field<TextBox>(form, "_txtPassword").Text = "<admin-password>";
                ((Button)form.AcceptButton).PerformClick();
            });
        }

        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Private).GetValue(o);
        }

        private static void Mouse(Control c, string method, MouseButtons button, int x, int y)
        {
            // The protected mouse handler is called directly, with a click count of 1 and a wheel
            // delta of 0.
            typeof(Control).GetMethod(method, Private).Invoke(c, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        private static void Drag(Control c, string method, DragEventArgs e)
        {
            // The protected drag handler is called directly with the given event arguments.
            typeof(Control).GetMethod(method, Private).Invoke(c, new object[] { e });
        }

        [Fact]
        public void RealtimeMonitorCapturesPlacesTriggerLinesAndSendsThemToTheDevice()
        {
            Connect();
            Command("MDI_MonitorRealtime");
            // Opening the realtime monitor asks for a privileged sign-in.
            SignInAsAdmin();
            RealtimeForm rt = Ui.WaitForForm<RealtimeForm>();
            var controller = Field<object>(rt, "_controller");
            Form preview = Field<Form>(controller, "_previewForm");
            bool previewShown = false;
            // Records whether the preview was ever visible while the capture ran.
            Ui.Run(() => preview.VisibleChanged += (s, e) => previewShown |= preview.Visible);

            Ui.Run(() => Field<Button>(rt, "_btnStart").PerformClick());
            // The mode group and Start button become enabled again once the capture has finished.
            Ui.WaitFor(() => Field<GroupBox>(rt, "_groupMode").Enabled && Field<Button>(rt, "_btnStart").Enabled);

            Assert.True(previewShown);
            // The preview shows during the capture and is hidden afterwards.
            Assert.False(Ui.Run(() => preview.Visible));
            Assert.True(Field<RealtimePreview>(rt, "_preview").Retrieving);
            var zoom = Field<ZoomSpecificPreviewArea>(rt, "_zoomSpecific");
            // The capture length comes from the controller's output buffer, and all three zoom
            // areas must show that many samples.
            int count = Field<ushort[]>(controller, "_output").Length;
            Assert.True(count >= 5000);
            Assert.Equal(count, zoom.Count);
            Assert.Equal(count, Field<ZoomEntirePreviewArea>(rt, "_zoomEntire").Count);
            Assert.Equal(count, Field<ZoomPulsePreviewArea>(rt, "_zoomPulse").Count);

            // Select Parameters cycles start, end, trigger and pulse on each click; the area shows the whole capture.
            Ui.Run(() =>
            {
                Field<RadioButton>(rt, "_rdoModeCycle").Checked = true;
                foreach (Point p in new[] { new Point(27, 0), new Point(40, 0), new Point(0, 125), new Point(25, 0) })
                {
                    Mouse(zoom, "OnMouseDown", MouseButtons.Left, p.X, p.Y);
                    Mouse(zoom, "OnMouseUp", MouseButtons.Left, p.X, p.Y);
                }
                Mouse(zoom, "OnMouseMove", MouseButtons.None, 100, 100);
            });
            RealtimeIndices lines = zoom.CurrentIndices;
            // Pixel x maps to sample x * count / width. With 5000 samples on a 500-pixel area, the
            // click at x = 27 gives start index 270.
            Assert.Equal(new[] { 25, 27, 40 }.Select(x => x * count / zoom.Width), new[] { lines.Pulse, lines.Start, lines.End });
            Assert.InRange(lines.Trigger, 1, 3682);
            uint pretrigger = uint.Parse(Field<TextBox>(rt, "_txtPretrigger").Text);
            uint duration = uint.Parse(Field<TextBox>(rt, "_txtDuration").Text);
            uint timeout = uint.Parse(Field<TextBox>(rt, "_txtTimeout").Text);
            // The text boxes follow the lines: pretrigger plus duration spans start to end, and
            // the timeout spans pulse to end.
            Assert.Equal(lines.End - lines.Start, (int)(pretrigger + duration));
            Assert.Equal(lines.End - lines.Pulse, (int)timeout);

            Ui.Run(() => Field<Button>(rt, "_btnSendtoMonitor").PerformClick());
            Assert.Equal(Program.RM.GetString("RT_msgSettingsSent"), Ui.AnswerMessage());
            // The device settings are read back from the channel chosen in the combo box.
            CfmChannel channel = _model.Channels[Ui.Run(() => Field<ComboBox>(rt, "_cmbChannel").SelectedIndex)];
            IChannelSettings cs = channel.ReadChannelSettings();
            Assert.Equal(pretrigger, cs.TrigPreTrigTime);
            Assert.Equal(duration, cs.TrigDurationTime);
            Assert.Equal(timeout, cs.TrigExtTimeout);

            Ui.Run(() => Field<TextBox>(rt, "_txtDuration").Text = "-5");
            // The click is posted rather than run, because the invalid-bounds message box blocks
            // until it is answered.
            Ui.Post(() => Field<Button>(rt, "_btnSendtoMonitor").PerformClick());
            Assert.Equal(Program.RM.GetString("RT_msgInvalidBounds"), Ui.AnswerMessage());

            Ui.Post(() => Field<Button>(rt, "_btnAutoCalculate").PerformClick());
            EasyRealtimeForm easy = Ui.WaitForForm<EasyRealtimeForm>();
            var groups = Field<CurveGroup[]>(easy.Controller, "_groups");
            Ui.Run(() =>
            {
                Field<NumericUpDown>(easy, "_numMinSamples").Value = 50;
                // With at least 50 samples per curve, the capture splits into 20 to 25 curves in
                // the first group.
                Field<Button>(easy, "_btnFindCurves").PerformClick();
            });
            Assert.InRange(groups[0].Curves.Count, 20, 25);
            Ui.Run(() => Field<Button>(easy, "_btnAutoCalc").PerformClick());
            // Auto-calculate moves exactly one curve into the second group.
            Assert.Single(groups[1].Curves);
            int trigger = int.Parse(Field<TextBox>(easy, "_txtTriggerLevel").Text);
            Ui.Run(() => Field<Button>(easy, "_btnSendToMonitor").PerformClick());
            Assert.Equal(Program.RM.GetString("RT_msgSettingsSent"), Ui.AnswerMessage());
            Assert.Equal(trigger, (int)channel.ReadChannelSettings().TrigIntStartLevel);

            // System > Save Data keeps the capture's time, and Load Data shows that time again, also
            // after the height scaling is switched.
            string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".realtime");
            // Ui.Run returns the assigned text, which is the exact string the load must bring
            // back.
            string time = Ui.Run(() => Field<TextBox>(rt, "_txtTimestamp").Text = new DateTime(2020, 1, 2, 3, 4, 5).ToString());
            Ui.Post(() => Field<ToolStripMenuItem>(rt, "_mSystemSave").PerformClick());
            Ui.AnswerFileDialog(saved);
            Ui.WaitFor(() => File.Exists(saved));
            // The box is cleared so that only the load can refill it.
            Ui.Run(() => Field<TextBox>(rt, "_txtTimestamp").Text = "");
            Ui.Post(() => Field<ToolStripMenuItem>(rt, "_mSystemLoad").PerformClick());
            Ui.AnswerFileDialog(saved);
            Ui.WaitFor(() => Field<TextBox>(rt, "_txtTimestamp").Text == time);
            // Switching the height scaling must leave the loaded time as it is.
            Ui.Run(() => Field<CheckBox>(rt, "_chkScaleHeight").CheckState = CheckState.Checked);
            Assert.Equal(time, Ui.Run(() => Field<TextBox>(rt, "_txtTimestamp").Text));
            File.Delete(saved);

            Ui.Run(() => Field<Button>(rt, "_btnClose").PerformClick());
            // Closing the monitor also disposes its preview form.
            Assert.True(rt.IsDisposed && preview.IsDisposed);
        }

        [Fact]
        public void ProfileMonitorReadsRenamesSavesLoadsAndWritesTheProfileTable()
        {
            // The sign-in comes first, then the not-connected message, and the form still opens
            // with an empty table.
            Command("MDI_MonitorProfiler");
            SignInAsAdmin();
            Assert.Equal(Program.RM.GetString("PT_msgNotConnected"), Ui.AnswerMessage());
            ProfilerForm pf = Ui.WaitForForm<ProfilerForm>();
            Ui.Post(() => Field<ToolStripButton>(pf, "_tsSaveList").PerformClick());
            // Saving an empty list is refused with a message rather than a file dialog.
            Assert.Equal(Program.RM.GetString("PT_msgEmptyList"), Ui.AnswerMessage());
            Ui.Post(() => Field<Button>(pf, "_btnWriteProfiles").PerformClick());
            Assert.Equal(Program.RM.GetString("PT_msgNotConnected"), Ui.AnswerMessage());
            Ui.Run(() => pf.Close());

            string dir = Path.Combine(Path.GetTempPath(), "profiles-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            IChannelSettings fast = ChannelSettings.Default.Clone();
            fast.TolGPeakUpper = 77;
            // The folder starts with a single profile file whose upper gross peak tolerance is 77,
            // so that value can be traced onto the device.
            CfmFiles.SaveSettings(Path.Combine(dir, "Fast.profile"), CfmType.Cfm4000, fast);
            // The profile folder shown in the monitor comes from the device registry's profile
            // path.
            _model.Registry.ProfilePath = dir;
            Connect();
            Command("MDI_MonitorProfiler");
            pf = Ui.WaitForForm<ProfilerForm>();
            var strip = Field<ToolStrip>(pf, "_toolstrip");
            Func<string[]> names = () => Ui.Run(() => strip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            // The table is read once it has 15 profile buttons and the Read button is enabled
            // again.
            Ui.WaitFor(() => strip.Items.Count == 15 && Field<Button>(pf, "_btnReadProfiles").Enabled);
            // Unnamed profiles show the localized profile prefix, their number and "Profile n".
            Assert.Equal(string.Format("{0} 2: Profile 2", Program.RM.GetString("DF_Profile")), names()[1]);

            // The folder list is the drag source; the drop lands on the second profile.
            Ui.Run(() =>
            {
                var list = Field<ListBox>(pf, "_lstdir");
                Assert.Equal(1, list.Items.Count);
                list.SelectedIndex = 0;
                var data = new DataObject(list.SelectedItem);
                Rectangle b = strip.Items[1].Bounds;
                Point at = strip.PointToScreen(new Point(b.X + b.Width / 2, b.Y + b.Height / 2));
                // The drag runs enter, over and drop in that order, at the screen centre of the
                // second profile's button.
                Drag(strip, "OnDragEnter", new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Link, DragDropEffects.None));
                Drag(strip, "OnDragOver", new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Link, DragDropEffects.Link));
                Drag(strip, "OnDragDrop", new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Link, DragDropEffects.Link));
            });
            Assert.EndsWith("2: Fast", names()[1]);

            // Item 2 is the third profile, and entry 4 of its drop-down opens the rename dialog.
            Ui.Post(() => ((ToolStripDropDownButton)strip.Items[2]).DropDownItems[4].PerformClick());
            NameForm nf = Ui.WaitForForm<NameForm>();
            Ui.Run(() =>
            {
                nf.Controls.Find("_txtName", true)[0].Text = "Slow";
                ((Button)nf.Controls.Find("_btnOK", true)[0]).PerformClick();
            });
            Ui.WaitFor(() => names()[2].EndsWith("3: Slow"));
            // Save to Folder writes the profile into the folder, whose list shows the file names.
            Ui.Post(() => ((ToolStripDropDownButton)strip.Items[2]).DropDownItems[2].PerformClick());
            Ui.WaitFor(() => File.Exists(Path.Combine(dir, "Slow.profile")));
            // The folder list shows file names, sorted here so the order of the list does not
            // matter.
            Ui.Run(() => Assert.Equal(new[] { "Fast.profile", "Slow.profile" }, Field<ListBox>(pf, "_lstdir").Items.Cast<object>().Select(Field<ListBox>(pf, "_lstdir").GetItemText).OrderBy(n => n)));

            string list = Path.Combine(dir, "all.profiles");
            Ui.Post(() => Field<ToolStripButton>(pf, "_tsSaveList").PerformClick());
            Ui.AnswerFileDialog(list);
            Ui.WaitFor(() => File.Exists(list));
            Ui.Run(() => Field<Button>(pf, "_btnReadProfiles").PerformClick());
            Ui.WaitFor(() => strip.Items.Count == 15 && Field<Button>(pf, "_btnReadProfiles").Enabled);
            // Reading from the device replaces the table, and the third profile reverts because
            // nothing has been written yet.
            Assert.EndsWith("3: Profile 3", names()[2]);
            Ui.Post(() => Field<ToolStripButton>(pf, "_tsLoadList").PerformClick());
            Ui.AnswerFileDialog(list);
            // Loading the saved list brings back all 15 entries, with the rename included.
            Ui.WaitFor(() => names().Length == 15 && names()[2].EndsWith("3: Slow"));

            Ui.Run(() => Field<Button>(pf, "_btnWriteProfiles").PerformClick());
            Assert.Equal(Program.RM.GetString("PT_msgSentSuccess"), Ui.AnswerMessage());
            // Reading profile 2 back from the device shows the dropped file's name and its
            // tolerance of 77.
            ProfileEntry second = _model.ReadProfile(2);
            Assert.Equal("Fast", second.ProfileName.Name);
            Assert.Equal(77u, second.ProfileConfig.Settings.TolGPeakUpper);
            Assert.Equal("Slow", _model.ReadProfile(3).ProfileName.Name);

            // A list of fewer than fifteen profiles is saved too.
            string shortList = Path.Combine(dir, "three.profiles"), again = Path.Combine(dir, "again.profiles");
            // Saving the list directly with CfmFiles gives a file of three profiles; the monitor
            // then loads it and saves it again.
            CfmFiles.SaveProfiles(new[] { _model.ReadProfile(1), second, _model.ReadProfile(3) }, shortList);
            Ui.Post(() => Field<ToolStripButton>(pf, "_tsLoadList").PerformClick());
            Ui.AnswerFileDialog(shortList);
            Ui.WaitFor(() => names().Length == 3);
            Ui.Post(() => Field<ToolStripButton>(pf, "_tsSaveList").PerformClick());
            Ui.AnswerFileDialog(again);
            Ui.WaitFor(() => File.Exists(again));
            Ui.Run(() => pf.Close());
            Directory.Delete(dir, true);
        }

        [Fact]
        public void HardwareViewShowsTheDevicesLightsAndChannelGain()
        {
            Connect();
            Command("MDI_Hardware");
            // The hardware view is found as whichever form holds a BaseHardwareControl.
            Form view = Ui.WaitForForm<Form>(f => f.Controls.OfType<BaseHardwareControl>().Any());
            var hardware = Ui.Run(() => view.Controls.OfType<BaseHardwareControl>().Single());
            // The search is by control name and does not look into nested controls.
            Func<string, Control> light = name => hardware.Controls.Find(name, false).Single();

            // The first sensor light turning visible shows that the device state has arrived.
            Ui.WaitFor(() => light("_sensors[0]").Visible);
            Ui.Run(() =>
            {
                Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => light("_sensors[" + i + "]").Visible));
                Assert.Equal(Color.SpringGreen, light("_sensors[1]").BackColor);
                Assert.Equal(new[] { true, true, true, true, false, false }, Enumerable.Range(0, 6).Select(i => light("_inputs[" + i + "]").Visible));
                Assert.True(Enumerable.Range(0, 6).All(i => light("_outputs[" + i + "]").Visible && light("_outputs[" + i + "]").BackColor == Color.Gray));
            });
            var gain = Field<Label[]>(hardware, "_lblGain");
            Ui.WaitFor(() => gain[1].Visible);
            // The gain label for the second channel reads "(2): 1".
            Assert.Equal(Program.RM.GetString("HC_ChannelGain") + " (2): 1", Ui.Run(() => gain[1].Text));
            // The model polls the device while the view is open and stops once it is closed.
            Assert.True(_model.Polling);

            Ui.Run(() => view.Close());
            Assert.False(_model.Polling);
        }
    }
}
