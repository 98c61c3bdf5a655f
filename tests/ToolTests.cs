/*
 * Drives the running program's main window on its UI thread through the Ui helpers to check
 * program options, the security manager, ATC batches, counters, device defaults and multi-channel
 * mode. Most tests sign in as admin through the sign-in dialog, act through menus and dialogs,
 * then check saved settings, the user database, device memory or the open windows. Device tests
 * start a StandIn child process, connect the active device window's first channel to its TCP port,
 * and disconnect in a finally block so the model is back to one channel. All tests share one
 * running program, so the tests restore the program-wide values they change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ForceView.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Xunit;

namespace ForceView.Tests
{
    /// <summary>The main window's options, security manager, ATC, counters, defaults and multi-channel mode.</summary>
    public class ToolTests : IDisposable
    {
        /// <summary>
        /// The main window from Ui.Start, used to read its title and count its MDI children.
        /// </summary>
        private readonly MainForm _main;
        /// <summary>
        /// A unique temporary folder for this test instance; tests use it as the profile folder and
        /// for saved files, and Dispose deletes it with its contents.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fv-tools-" + Guid.NewGuid().ToString("N"));

        public ToolTests()
        {
            // Ui.Start launches Program.Main only on its first call; later calls only wait until
            // the main window is visible again.
            _main = Ui.Start();
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Runs on the UI thread, so the next test in the same program starts from the sign-out
            // state rather than this test's user.
            Ui.Run(Program.SignOut);
            Directory.Delete(_dir, true);
        }

        /// <summary>Enters the user in the sign-in dialog; the typing a user does there would restart the idle timer.</summary>
        private static void AnswerSignIn(string user, string password)
        {
            // The caller must open the dialog with Ui.Post, not Ui.Run: a modal dialog would block
            // Invoke until it closed, and this wait would never start.
            SignInForm form = Ui.WaitForForm<SignInForm>();
            Ui.Run(() =>
            {
                // Stopping and starting the WinForms timer restarts its interval from zero.
                Program.IdleTimer.Stop();
                Program.IdleTimer.Start();
                // Relies on control order: the first TextBox takes the user name, the second the
                // password.
                TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = user;
                boxes[1].Text = password;
                form.AcceptButton.PerformClick();
            });
        }

        private static void SignIn(string user, string password)
        {
            // Posted because sign-in shows a modal dialog; the wait then confirms the switch, so a
            // wrong password fails with a timeout after 20 s.
            Ui.Post(Program.SignIn);
            AnswerSignIn(user, password);
            Ui.WaitFor(() => Program.User.Username == user);
        }

        /// <summary>
        /// Taken once from CfmUser.GenerateAdmin and used by every test that signs in as admin.
        /// </summary>
        private static readonly string AdminPassword = CfmUser.GenerateAdmin().Password;

        /// <summary>Connects the active device window's first channel over Ethernet to the stand-in and waits for both channels.</summary>
        private static CfmDeviceModel Connect(StandIn device)
        {
            // The tab holding the first channel control is selected first, so the connection menu
            // acts on that device window.
            ChannelControl first = Ui.Run(() => Program.GetAllChannelControls().First());
            ToolStripDropDownButton comm = Ui.Run(() =>
            {
                ((TabControl)first.Parent.Parent).SelectedTab = (TabPage)first.Parent;
                // The connection menu is found by its "Ethernet..." item, not by name, searching
                // every ToolStrip under the device window.
                return Ui.All(first.DeviceForm).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripDropDownButton>())
                    .First(b => b.DropDownItems.Cast<ToolStripItem>().Any(i => i.Text == "Ethernet..."));
            });
            // Posted because the click opens TcpIPControl modally.
            Ui.Post(() => comm.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Ethernet...").PerformClick());
            TcpIPControl tcp = Ui.WaitForForm<TcpIPControl>();
            Ui.Run(() =>
            {
                TextBox[] boxes = tcp.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = "127.0.0.1";
                boxes[1].Text = device.Port.ToString();
                tcp.AcceptButton.PerformClick();
            });
            // Read before waiting, so the wait checks the model this channel already belonged to.
            CfmDeviceModel model = first.CfmChannel.CfmModel;
            Ui.WaitFor(() => Program.GetAllChannelControls().Count(cc => cc.CfmChannel.CfmModel == model) == 2
                && model.Channels.All(c => c.Memory.ChannelSettings != null));
            return model;
        }

        /// <summary>Disconnect from the device window's connection menu, which leaves the model's first channel.</summary>
        private static void Disconnect(CfmDeviceModel model)
        {
            Ui.Run(() =>
            {
                // The menu item is matched by its resource string, so the lookup follows the
                // program's language.
                ChannelControl first = Program.GetAllChannelControls().First(cc => cc.CfmChannel == model.Channels[0]);
                Ui.All(first.DeviceForm).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripDropDownButton>())
                    .SelectMany(b => b.DropDownItems.Cast<ToolStripItem>()).First(i => i.Text == Program.RM.GetString("LV_CommDisconnect")).PerformClick();
            });
            // Returns only once the model reports it is disconnected and down to one channel, the
            // state Connect expects next time.
            Ui.WaitFor(() => !model.Connected && model.ChannelCount == 1);
        }

        /// <summary>Sets the options through the Options dialog and returns the message its Apply shows, if any.</summary>
        private string ApplyOptions(int signOutSeconds, string unitName, bool disablePopup, bool multiChannel, string folder)
        {
            // Menu texts are given without "&" and trailing dots, as Ui.Menu compares them.
            Ui.Post(Ui.Menu("Tools", "Program Options").PerformClick);
            OptionsForm form = Ui.WaitForForm<OptionsForm>();
            // Worked out before Apply, while Program.Settings still holds the old flag: a restart
            // message is expected only when the multi-channel flag changes.
            bool restart = Ui.Run(() =>
            {
                Ui.Find<NumericUpDown>(form, "_numAutoSignOut").Value = signOutSeconds;
                Ui.Find<TextBox>(form, "_txtDefaultUnitName").Text = unitName;
                Ui.Find<CheckBox>(form, "_chkDisablePopup").Checked = disablePopup;
                Ui.Find<CheckBox>(form, "_chkMultiChannel").Checked = multiChannel;
                Ui.Find<TextBox>(form, "_txtdir").Text = folder;
                return multiChannel != Program.Settings.MultiChannel;
            });
            // Posted because Apply may show a modal message box.
            Ui.Post(Ui.Find<Button>(form, "_btnApply").PerformClick);
            // With no flag change no box is expected, and the method returns null.
            string message = restart ? Ui.AnswerMessage() : null;
            // Waiting for the dialog to close ensures Apply has finished before the caller reads
            // settings.
            Ui.WaitFor(() => form.IsDisposed);
            return message;
        }

        [Fact]
        public void OptionsAreSavedToAppConfigAndApplied()
        {
            SignIn("admin", AdminPassword);
            GlobalSettings old = Ui.Run(() => Program.Settings);
            // The interval is stored in milliseconds and the dialog takes seconds, e.g. 120000 ms
            // becomes 120.
            int signOut = old.AutoSignOutInterval / 1000;
            string unit = old.DefaultUnitName, folder = old.ProfileFolder;
            bool disablePopup = old.IsPopupDisabled, multi = old.MultiChannel;

            // Both flags are inverted so each certainly changes, which also forces the restart
            // message.
            string message = ApplyOptions(120, "Press", !disablePopup, !multi, _dir);

            Assert.Contains("restart", message);
            // A new GlobalSettings instance reads the stored values, so these checks cover what
            // was saved, not only Program.Settings in memory.
            var saved = new GlobalSettings();
            Assert.Equal(120000, saved.AutoSignOutInterval);
            Assert.Equal("Press", saved.DefaultUnitName);
            Assert.Equal(!disablePopup, saved.IsPopupDisabled);
            Assert.Equal(!multi, saved.MultiChannel);
            Assert.Equal(_dir, saved.ProfileFolder);
            // 120 seconds from the dialog reaches the idle timer as 120 × 1000 = 120000 ms.
            Assert.Equal(120000, Ui.Run(() => Program.IdleTimer.Interval));
            // Which View menu item exists depends on the new popup setting.
            Assert.NotNull(Ui.Menu("View", Program.RM.GetString(!disablePopup ? "MDI_MinimizeMDI" : "MDI_PopupMode")));
            // The first channel's tab page title begins with the new default unit name.
            Assert.StartsWith("Press", Ui.Run(() => Program.GetAllChannelControls().First().Parent.Text));

            // Restores the old values; the multi-channel flag flips back, so ApplyOptions answers
            // a second restart message.
            ApplyOptions(signOut, unit, disablePopup, multi, folder);
            Assert.Equal(old.AutoSignOutInterval, Ui.Run(() => Program.IdleTimer.Interval));
        }

        [Fact]
        public void SecurityManagerAddsEditsAndRemovesUsersAndSignOutReturnsToTheDefaultUser()
        {
            // The security manager asks for an admin sign-in first, so its menu click is posted
            // and the dialog answered.
            Ui.Post(Ui.Menu("Tools", Program.RM.GetString("MDI_SecurityManager")).PerformClick);
            AnswerSignIn("admin", AdminPassword);
            UserManager manager = Ui.WaitForForm<UserManager>();
            ListView list = Ui.Find<ListView>(manager, "_listview");

            Ui.Post(Ui.Find<Button>(manager, "_btnAdd").PerformClick);
            UserEditForm edit = Ui.WaitForForm<UserEditForm>();
            Ui.Post(Ui.Find<Button>(edit, "_btnOK").PerformClick);
            Assert.Equal("The user name cannot be empty.", Ui.AnswerMessage());
            // A dialog cancelled after a failed check hands back no edits.
            Ui.Run(() => Ui.Find<TextBox>(edit, "txtUsername").Text = "operator");
            // Running validation takes the typed name into the form, as leaving the box would.
            Ui.Run(() => edit.ValidateChildren());
            Ui.Post(Ui.Find<Button>(edit, "_btnOK").PerformClick);
            Assert.Equal("The password cannot be empty.", Ui.AnswerMessage());
            // Run is enough here, since Cancel closes the dialog without a modal message.
            Ui.Run(() => Ui.Find<Button>(edit, "_btnCancel").PerformClick());
            Ui.WaitFor(() => edit.IsDisposed);
            Assert.Equal("", edit.CfmUser.Username);

            Ui.Post(Ui.Find<Button>(manager, "_btnAdd").PerformClick);
            edit = Ui.WaitForForm<UserEditForm>();
            Ui.Run(() =>
            {
                Ui.Find<TextBox>(edit, "txtUsername").Text = "operator";
                Ui.Find<TextBox>(edit, "txtPassword").Text = "op";
                // This right is checked after signing in as the new user.
                Ui.Find<CheckBox>(edit, "chkLearn").CheckState = CheckState.Checked;
                edit.ValidateChildren();
                Ui.Find<Button>(edit, "_btnOK").PerformClick();
            });
            Ui.WaitFor(() => edit.IsDisposed && list.Items.Cast<ListViewItem>().Any(i => i.Text == "operator"));
            // No message box was left open, so the filled-in dialog passed all its checks.
            Assert.False(Ui.Run(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")));

            Ui.Run(() =>
            {
                list.Items.Cast<ListViewItem>().First(i => i.Text == "operator").Selected = true;
                // Editing happens in the manager's own fields after Edit, not in a separate
                // dialog.
                Ui.Find<Button>(manager, "_btnEdit").PerformClick();
                Ui.Find<CheckBox>(manager, "chkCounters").CheckState = CheckState.Checked;
                Ui.Find<TextBox>(manager, "txtUsername").Text = "packer";
                // Leaving the password box untouched, as tabbing through it does, keeps the password.
                manager.ValidateChildren();
                Ui.Find<Button>(manager, "_btnEditApply").PerformClick();
            });
            // The list holds packer and no operator, so the edit renamed the user rather than
            // adding one.
            Assert.Equal(new[] { "admin", "default", "packer" }, Ui.Run(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
            foreach (string user in new[] { "admin", "default" })
            {
                Ui.Run(() => list.Items.Cast<ListViewItem>().First(i => i.Text == user).Selected = true);
                Ui.Post(Ui.Find<Button>(manager, "_btnRemove").PerformClick);
                // The first box confirms the removal; the next one states that the built-in user
                // cannot be removed.
                Ui.AnswerMessage(DialogResult.Yes);
                Assert.Equal("The " + user + " user cannot be removed.", Ui.AnswerMessage());
            }
            Ui.Run(() => Ui.Find<Button>(manager, "_btnClose").PerformClick());
            Ui.WaitFor(() => manager.IsDisposed);

            SignIn("packer", "op");
            // The new user has the Learn and Counters rights set in the dialogs and lacks
            // Configuration, which was never checked.
            Assert.True(Ui.Run(() => Program.User.Learn && Program.User.Counters && !Program.User.Configuration));
            Assert.Contains("packer", Ui.Run(() => _main.Text));
            Ui.Run(Ui.Menu("File", Program.RM.GetString("MDI_SignOut")).PerformClick);
            Assert.Equal(CfmUser.DefaultUsername, Ui.Run(() => Program.User.Username));

            SignIn("packer", "op");
            // A 300 ms idle interval makes the automatic sign-out happen within the 5 s wait.
            Ui.Run(() => Program.IdleTimer.Interval = 300);
            try
            {
                Ui.WaitFor(() => Program.User.Username == CfmUser.DefaultUsername, 5000);
            }
            finally
            {
                // Restored in finally so a timed-out wait does not leave a 300 ms sign-out timer
                // for later tests.
                Ui.Run(() => Program.IdleTimer.Interval = Program.Settings.AutoSignOutInterval);
            }

            Ui.Post(Ui.Menu("Tools", Program.RM.GetString("MDI_SecurityManager")).PerformClick);
            // Removes the test user again so the shared user database ends as it started.
            AnswerSignIn("admin", AdminPassword);
            manager = Ui.WaitForForm<UserManager>();
            list = Ui.Find<ListView>(manager, "_listview");
            Ui.Run(() => list.Items.Cast<ListViewItem>().First(i => i.Text == "packer").Selected = true);
            Ui.Post(Ui.Find<Button>(manager, "_btnRemove").PerformClick);
            Ui.AnswerMessage(DialogResult.Yes);
            Ui.WaitFor(() => list.Items.Cast<ListViewItem>().All(i => i.Text != "packer"));
            Ui.Run(() => Ui.Find<Button>(manager, "_btnClose").PerformClick());
            Ui.WaitFor(() => manager.IsDisposed);
            Assert.Null(Ui.Run(() => Program.UserDatabase.GetUser("packer")));
        }

        [Fact]
        public void AtcBatchEndsInAReportThatSavesTheLogAndProfileAndRestarts()
        {
            SignIn("admin", AdminPassword);
            // The old profile folder is kept for the finally block; pointing it at the temporary
            // folder puts the ATC log there.
            string folder = Ui.Run(() => Program.Settings.ProfileFolder);
            Ui.Run(() => Program.Settings.ProfileFolder = _dir);
            using (var device = new StandIn())
            {
                CfmDeviceModel model = Connect(device);
                try
                {
                    // Only the runs of a learned channel are logged, and so sampled.
                    Assert.All(model.Channels, c => Assert.True(c.Learn()));
                    // Channels leave learning by reaching NoLearn mode; the ATC is started only
                    // after that.
                    Ui.WaitFor(() => model.Channels.All(c => c.Memory.Mode.Mode == Mode.NoLearn));
                    Ui.Post(Ui.Menu("Device", Program.RM.GetString("ATC_AutoToleranceCalculation")).PerformClick);
                    FormATC atc = Ui.WaitForForm<FormATC>();
                    Ui.Run(() => Ui.Find<Button>(atc, "_cmdStart").PerformClick());
                    ChannelControl[] ccs = Ui.Run(() => Program.GetAllChannelControls().Where(cc => cc.CfmChannel.CfmModel == model).ToArray());
                    // At least three samples on every channel of the model gives the report values
                    // to compute.
                    Ui.WaitFor(() => ccs.All(cc => cc.ATCControl != null && cc.CfmChannel.AtcSampleCount >= 3));
                    Assert.StartsWith(Path.Combine(_dir, "ATC_"), model.LogPath);

                    Ui.Post(() => Ui.All(ccs[0].ATCControl).OfType<Button>().First(b => b.Text == Program.RM.GetString("ATC_Stop")).PerformClick());
                    ATCReportForm report = Ui.WaitForForm<ATCReportForm>();
                    CfmChannel chan = ccs[0].CfmChannel;
                    // The label must match the report's own tolerance calculation rounded to one
                    // decimal, e.g. 12.34 shows as "12.3".
                    Assert.Equal(report.ATC_TolPeakHi(chan.MaxPeakValue, chan.MeanPeakValue).ToString("0.0"), Ui.Run(() => Ui.Find<Label>(report, "_lblPeakTolU").Text));

                    // The designer hides the Advanced button (nothing shows it), so its click is raised directly.
                    Button advanced = Ui.Find<Button>(report, "_cmdAdvanced");
                    // PerformClick does nothing on a control that cannot be selected, and a hidden
                    // button cannot be, so the protected OnClick is invoked by reflection.
                    Ui.Post(() => typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(advanced, new object[] { EventArgs.Empty }));
                    Assert.Equal(Program.RM.GetString("msg_AnalysisToolNotFound"), Ui.AnswerMessage(DialogResult.Cancel));

                    string log = Path.Combine(_dir, "batch.fvdb");
                    Ui.Post(Ui.Find<Button>(report, "_cmdSaveLogAs").PerformClick);
                    Ui.AnswerFileDialog(log);
                    // The log is saved outside the UI thread's view, so the test waits for the
                    // file to appear.
                    Ui.WaitFor(() => File.Exists(log));

                    string profile = Path.Combine(_dir, "part.profile");
                    Ui.Post(Ui.Find<Button>(report, "_cmdSave").PerformClick);
                    Ui.AnswerFileDialog(profile);
                    // Saving the profile shows two messages: the first is answered with OK
                    // whatever it says, the second confirms the save.
                    Ui.AnswerMessage();
                    Assert.Equal("The settings were saved.", Ui.AnswerMessage());
                    Assert.True(File.Exists(profile));

                    // Restart closes the report and opens a new ATC dialog; cancelling it must
                    // leave no ATC controls and zero batch values.
                    Ui.Post(Ui.Find<Button>(report, "_cmdRestart").PerformClick);
                    atc = Ui.WaitForForm<FormATC>();
                    Ui.Run(() => Ui.Find<Button>(atc, "_cmdCancel").PerformClick());
                    Ui.WaitFor(() => report.IsDisposed);
                    Assert.True(ccs.All(cc => cc.ATCControl == null && cc.CfmChannel.BatchValue == 0));
                }
                finally
                {
                    // Disconnected in finally so the next test finds one channel, and the profile
                    // folder is restored after it.
                    Disconnect(model);
                    Ui.Run(() => Program.Settings.ProfileFolder = folder);
                }
            }
        }

        [Fact]
        public void CountersOfTheSelectedChannelClearAndTheDeviceResetsToDefaults()
        {
            SignIn("admin", AdminPassword);
            using (var device = new StandIn())
            {
                CfmDeviceModel model = Connect(device);
                try
                {
                    CfmChannel chan = model.Channels[0];
                    // Counts the presses seen on the run curve as passes plus gross failures;
                    // before any run curve arrives it is 0.
                    Func<uint> counted = () => chan.Memory.RunCurve == null ? 0 : chan.Memory.RunCurve.CtrPass + chan.Memory.RunCurve.CtrFailGross;
                    Assert.True(chan.Learn());
                    Ui.WaitFor(() => counted() >= 5);
                    ToolStripMenuItem clear = Ui.Menu("Device", Program.RM.GetString("UM_ClearCounters"));
                    ToolStripMenuItem deviceMenu = Ui.Menu("Device");
                    Assert.True(Ui.Run(() =>
                    {
                        // Opening and closing the drop-down updates its items' Enabled state
                        // before it is read.
                        deviceMenu.ShowDropDown();
                        deviceMenu.HideDropDown();
                        return clear.Enabled;
                    }));
                    uint before = counted();

                    Ui.Run(clear.PerformClick);

                    // Any drop below the count taken before the click shows that the counters were
                    // cleared on the device.
                    Ui.WaitFor(() => counted() < before);
                    Ui.Run(() =>
                    {
                        ChannelControl cc = Program.GetAllChannelControls().First(c => c.CfmChannel == chan);
                        ((TabControl)cc.Parent.Parent).SelectedIndex = 0;
                        deviceMenu.ShowDropDown();
                        deviceMenu.HideDropDown();
                    });
                    Assert.False(Ui.Run(() => clear.Enabled));

                    IChannelSettings cs = chan.ReadChannelSettings();
                    // A tolerance of 123 is written to the device so the reset can be seen
                    // changing it back.
                    cs.TolGPeakUpper = 123;
                    Assert.True(model.Write(cs));
                    Ui.Post(Ui.Menu("Device", Program.RM.GetString("UM_ResetDefaults")).PerformClick);
                    // The confirmation names the channel; answering Yes resets it, and the wait
                    // watches the device memory.
                    Assert.Contains(Program.NameOf(chan), Ui.AnswerMessage(DialogResult.Yes));
                    Ui.WaitFor(() => chan.ReadChannelSettings().TolGPeakUpper != 123);
                }
                finally
                {
                    Disconnect(model);
                }
            }
        }

        [Fact]
        public void MultiChannelModePutsAnAddedDeviceIntoTheOneDeviceWindow()
        {
            SignIn("admin", AdminPassword);
            bool multi = Ui.Run(() => Program.Settings.MultiChannel);
            // The old flag is kept so finally can restore it even if an assertion fails.
            Ui.Run(() => Program.Settings.MultiChannel = true);
            try
            {
                int forms = Ui.Run(() => _main.MdiChildren.OfType<DeviceForm>().Count());
                CfmDeviceModel[] before = Ui.Run(() => Program.Models.ToArray());

                // Run is enough, since adding a device opens no modal dialog.
                Ui.Run(Ui.Menu("File", "Add Device").PerformClick);

                // Single makes the test fail unless exactly one model was added.
                CfmDeviceModel added = Ui.Run(() => Program.Models.Except(before).Single());
                DeviceForm form = Ui.Run(() => Program.GetAllChannelControls().First(cc => cc.CfmChannel.CfmModel == added).DeviceForm);
                // The count of device windows is unchanged, so the new device went into an
                // existing window.
                Assert.Equal(forms, Ui.Run(() => _main.MdiChildren.OfType<DeviceForm>().Count()));
                // That window also holds the first of the earlier models.
                Assert.Contains(before[0], Ui.Run(() => Program.GetAllChannelControls().Where(cc => cc.DeviceForm == form).Select(cc => cc.CfmChannel.CfmModel).ToArray()));
                Assert.StartsWith(Program.RM.GetString("DF_MultiChannelMode"), Ui.Run(() => form.Text));

                // Remove Device is used on the activated window holding the added device.
                Ui.Run(() => form.Activate());
                Ui.Run(Ui.Menu("File", "Remove Device").PerformClick);
                Assert.DoesNotContain(added, Ui.Run(() => Program.Models.ToArray()));
                // Removing the device also deletes its registry file.
                Assert.False(File.Exists(CfmRegistry.DirPath + added.Id + ".config"));
            }
            finally
            {
                Ui.Run(() => Program.Settings.MultiChannel = multi);
            }
        }
    }
}
