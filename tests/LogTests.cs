/*
 * Drives the main window's Log, File and Tools menus on the UI thread and checks what they leave
 * on disk: log databases read back through CfmDbLog, CSV files and cfmsettings.xml. Each test gets
 * a fresh temporary directory, and Dispose signs out before deleting it, so an administrator
 * signed in by one test doesn't carry into the next. Commands that open modal dialogs are started
 * with Ui.Post, so the test thread stays free to answer the dialog. Recording tests first connect
 * a device, learn its channels and log until the database holds enough entries. They finish by
 * disconnecting so the window is left as it was.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Library;
using Talrenix.Communications;
using Xunit;

namespace ForceView.Tests
{
    /// <summary>The main window's logging, log viewer, CSV export and curve display commands.</summary>
    public class LogTests : IDisposable
    {
        /// <summary>
        /// Unique per test, since xUnit builds a new LogTests for each fact.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fv-log-" + Guid.NewGuid().ToString("N"));

        public LogTests()
        {
            Ui.Start();
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Ui.Run(Program.SignOut);
            Directory.Delete(_dir, true);
        }

        private static IEnumerable<ToolStripItem> Items(Control root)
        {
            // Walks every control under root and flattens the top-level items of each ToolStrip
            // found; items inside drop-downs are not included, which is why Disconnect reads
            // DropDownItems itself.
            return Ui.All(root).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>());
        }

        private static ToolStripItem Item(Control root, string name)
        {
            // First throws when no item has the name, which fails the test at once.
            return Items(root).First(i => i.Name == name);
        }

        /// <summary>Whether the items of the menu are enabled once it opens.</summary>
        private static bool[] Enabled(string menu)
        {
            ToolStripMenuItem item = Ui.Menu(menu);
            return Ui.Run(() =>
            {
                // The drop-down is shown first so its items' Enabled state is current when read.
                // Only ToolStripMenuItem entries are kept, so separators don't shift the positions
                // that tests compare.
                item.ShowDropDown();
                bool[] enabled = item.DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Enabled).ToArray();
                item.HideDropDown();
                return enabled;
            });
        }

        /// <summary>Opens the menu and, as its item is enabled there, starts the item's command.</summary>
        private static void Click(string menu, string command)
        {
            // Opens and closes the menu so the item's Enabled is up to date; the click is posted,
            // not run, because the command may open a modal dialog that would block Ui.Run.
            Enabled(menu);
            ToolStripMenuItem item = Ui.Menu(menu, command);
            Assert.True(Ui.Run(() => item.Enabled), command + " is disabled");
            Ui.Post(item.PerformClick);
        }

        private static string LogStatus(DeviceForm form)
        {
            return Ui.Run(() => Item(form, "_tsLogStatus").Text);
        }

        private static string On(string path)
        {
            // Expected status while logging: the localized DF_LogStatusOn text, two spaces, then
            // the file name in brackets, such as "<on text>  [ line.fvdb ]".
            return string.Format("{0}  [ {1} ]", Program.RM.GetString("DF_LogStatusOn"), Path.GetFileName(path));
        }

        /// <summary>Activates the device window of the first channel and selects that channel's tab.</summary>
        private static ChannelControl SelectFirstChannel()
        {
            return Ui.Run(() =>
            {
                ChannelControl first = Program.GetAllChannelControls().First();
                first.DeviceForm.Activate();
                ((TabControl)first.Parent.Parent).SelectedTab = (TabPage)first.Parent;
                return first;
            });
        }

        /// <summary>
        /// Connects the model as the program does at its start, through its connection arguments, and
        /// waits for its Connected event, which follows the saving of its registry file.
        /// </summary>
        private static void Connect(CfmDeviceModel model, StandIn device)
        {
            bool connected = false;
            // Only the latest state change counts: connected turns false again if a later change
            // is not Connected.
            EventHandler<ConnectionStateEventArgs> handler = (s, e) => connected = e.ConnectionState == Talrenix.Utilities.ConnectionState.Connected;
            model.ConnectionStateChanged += handler;
            Ui.Run(() => model.ConnectionArgs = new ConnectEventArgs(ConnectionType.Tcp, new ConnectionInfo(IPAddress.Loopback, device.Port), true));
            // Also waits for every channel's settings, so callers can learn and log right after.
            Ui.WaitFor(() => connected && model.Channels.All(c => c.Memory.ChannelSettings != null));
            // Removed so later connects don't keep setting this method's finished local.
            model.ConnectionStateChanged -= handler;
        }

        /// <summary>Disconnect from the device window's connection menu (a privilege of the administrator).</summary>
        private static void Disconnect(CfmDeviceModel model)
        {
            // Finds the device window of the model's first channel control and clicks the
            // connection drop-down item whose text is the localized LV_CommDisconnect; First
            // throws when no such item exists.
            Ui.Run(() => Items(Program.GetAllChannelControls().First(cc => cc.CfmChannel.CfmModel == model).DeviceForm)
                .OfType<ToolStripDropDownButton>().SelectMany(b => b.DropDownItems.Cast<ToolStripItem>())
                .First(i => i.Text == Program.RM.GetString("LV_CommDisconnect")).PerformClick());
            // A disconnected model drops to one channel, which marks the disconnect as finished.
            Ui.WaitFor(() => !model.Connected && model.ChannelCount == 1);
        }

        private static void SignInAdmin()
        {
            // Posted because SignIn shows a modal form, which is then filled on the UI thread.
            Ui.Post(Program.SignIn);
            SignInForm form = Ui.WaitForForm<SignInForm>();
            Ui.Run(() =>
            {
                // Relies on the order of the text boxes in Controls: the first takes the username,
                // the second the password.
                TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = CfmUser.AdminUsername;
                // The administrator password comes from CfmUser.GenerateAdmin rather than being
                // written in the test.
                boxes[1].Text = CfmUser.GenerateAdmin().Password;
                form.AcceptButton.PerformClick();
            });
            Ui.WaitFor(() => Program.User.Username == CfmUser.AdminUsername);
        }

        /// <summary>Connects the first channel's device, learns its channels and logs them until the log holds the count.</summary>
        private static CfmDeviceModel ConnectAndRecord(StandIn device, string path, int count)
        {
            CfmDeviceModel model = SelectFirstChannel().CfmChannel.CfmModel;
            Connect(model, device);
            Ui.Run(() =>
            {
                // Every channel is learned so each has curves to log.
                foreach (CfmChannel channel in model.Channels)
                    channel.Learn();
                model.LogStart(path);
            });
            Ui.WaitFor(() => CfmDbLog.Count(path) >= count);
            // Logging stops once the database holds at least count entries, so the log can contain
            // more than count.
            Ui.Run(() => model.LogStop(true));
            return model;
        }

        /// <summary>
        /// An old XML log of the entries: one element per entry whose text nodes hold its responses
        /// in hex, split by empty elements that name no earlier entry.
        /// </summary>
        private static void WriteCfmLog(string path, IEnumerable<CfmLogEntry> entries)
        {
            // Index int.MaxValue names no earlier entry, so this empty element only splits one
            // response's hex from the next, giving <Entry ...>hex1<Entry .../>hex2<Entry
            // .../>hex3<Entry .../>hex4</Entry> per entry.
            string split = "<Entry Index=\"" + int.MaxValue + "\"/>";
            var xml = new StringBuilder();
            foreach (CfmLogEntry e in entries)
            {
                // Four responses in a fixed order: channel settings, device settings, mode and run
                // curve.
                var responses = new[] { e.ChannelSettings.Response.ToBytes(), e.DeviceSettings.Response.ToBytes(), e.Mode.ToBytes(), e.RunCurve.ToBytes() };
                xml.AppendFormat("<Entry Index=\"{0}\" DateTime=\"{1:s}\">", int.MaxValue, e.DateTime);
                // BitConverter writes dash-separated hex pairs; removing the dashes turns 0A-1F
                // into 0A1F.
                xml.Append(string.Join(split, responses.Select(b => BitConverter.ToString(b).Replace("-", ""))));
                xml.Append("</Entry>");
            }
            // Entries are written side by side with no enclosing root element.
            File.WriteAllText(path, xml.ToString());
        }

        [Fact]
        public void LogsTheActiveDeviceAppendsToAnOldLogAndResumesOnReconnect()
        {
            string log = Path.Combine(_dir, "line.fvdb");
            using (var device = new StandIn())
            {
                // Signed in as administrator because Disconnect uses an administrator command.
                SignInAdmin();
                ChannelControl first = SelectFirstChannel();
                DeviceForm form = first.DeviceForm;
                CfmDeviceModel model = first.CfmChannel.CfmModel;
                Connect(model, device);
                // Curves are logged while the channel learns and then as its counters move.
                Ui.Run(() => first.CfmChannel.Learn());

                // Click posts New Log, and AnswerFileDialog fills its save dialog with the path.
                Click("Log", "New Log");
                Ui.AnswerFileDialog(log);
                Ui.WaitFor(() => LogStatus(form) == On(log));
                // With a log open only the third Log item is enabled; after Close Log the check
                // below finds the reverse.
                Assert.Equal(new[] { false, false, true }, Enabled("Log"));
                Ui.WaitFor(() => CfmDbLog.Count(log) > 0);

                // Disconnected, the log stops but stays the device's, and it resumes on the next connect.
                Disconnect(model);
                Assert.Equal(Program.RM.GetString("DF_LogStatusOff"), LogStatus(form));
                // While disconnected the path stays in the device registry, which is what lets
                // logging resume on the next Connect.
                Assert.Equal(log, model.Registry.LogPath);
                // The count before reconnecting; growth beyond it shows the resumed log writes
                // into the same file.
                int logged = CfmDbLog.Count(log);
                Connect(model, device);
                Ui.WaitFor(() => LogStatus(form) == On(log));
                Ui.WaitFor(() => CfmDbLog.Count(log) > logged);

                Click("Log", "Close Log");
                Ui.WaitFor(() => LogStatus(form) == Program.RM.GetString("DF_LogStatusOff"));
                // Close Log, unlike a disconnect, clears the registry's log path.
                Assert.Null(model.Registry.LogPath);
                Assert.Equal(new[] { true, true, false }, Enabled("Log"));

                // An old log is converted to a database beside it, which the device then logs to.
                string old = Path.Combine(_dir, "old.cfmlog");
                // The old-format file is built from the entries just logged, so the converted
                // database starts with them and must then grow past the first log's count.
                WriteCfmLog(old, CfmDbLog.Read(log));
                Click("Log", "Append to Log");
                Ui.AnswerFileDialog(old);
                // The program reports the old format in a message box, which must be answered
                // before logging goes on.
                Assert.Contains("old format", Ui.AnswerMessage());
                // The converted database keeps the old file's name and folder with a .fvdb
                // extension: old.cfmlog becomes old.fvdb.
                string converted = Path.ChangeExtension(old, ".fvdb");
                Ui.WaitFor(() => LogStatus(form) == On(converted));
                Ui.WaitFor(() => CfmDbLog.Count(converted) > CfmDbLog.Count(log));

                Click("Log", "Close Log");
                Ui.WaitFor(() => model.Registry.LogPath == null);
                Disconnect(model);
            }
        }

        [Fact]
        public void NewLogOnAPathAnotherDeviceLogsToShowsOneMessage()
        {
            DeviceForm form = SelectFirstChannel().DeviceForm;
            string log = Path.Combine(_dir, "taken.fvdb");
            // Adding the path to Paths makes New Log treat it as already in use by another device.
            Assert.True(Paths.Add(log));
            try
            {
                Click("Log", "New Log");
                Ui.AnswerFileDialog(log);

                Assert.Equal("This log file is already in use.", Ui.AnswerMessage());
                // Waits, by form type name, until the message box is gone, so the checks below see
                // the state after it closed.
                Ui.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"));
                Assert.Equal(Program.RM.GetString("DF_LogStatusOff"), LogStatus(form));
                // The refused path is never created.
                Assert.False(File.Exists(log));
            }
            finally
            {
                // Removed in finally so the path doesn't stay taken for other tests.
                Paths.Remove(log);
            }
        }

        [Fact]
        public void LogViewerShowsTheLogAndSendsItsCurvesToABoundDevice()
        {
            string log = Path.Combine(_dir, "view.fvdb");
            using (var device = new StandIn())
            {
                SignInAdmin();
                // At least 12 entries, so channel 1 has enough records for stepping, Go To and the
                // comment on record 3.
                CfmDeviceModel model = ConnectAndRecord(device, log, 12);
                List<CfmLogEntry> entries = CfmDbLog.Read(log);

                Click("File", "Open Log");
                Ui.AnswerFileDialog(log);
                LogViewForm viewer = Ui.WaitForForm<LogViewForm>();
                LogChannelControl[] channels = Ui.Run(() => Ui.All(viewer).OfType<LogChannelControl>().ToArray());
                // One tab control per device channel.
                Assert.Equal(2, channels.Length);
                LogChannelControl one = channels[0];
                HScrollBar scroll = Ui.Run(() => Ui.Find<HScrollBar>(one, "_hScroll"));
                int count = entries.Count(e => e.ChannelSettings.Channel == 1);
                // The scroll bar is 1-based: its Maximum is the number of channel 1 records, and
                // value n shows the n-th of them, as ElementAt(2) for value 3 below shows.
                Assert.Equal(count, Ui.Run(() => scroll.Maximum));

                // Ctrl+. steps to the next record, and Go To finds the first record of a date and hour.
                Ui.Run(() => typeof(LogViewForm).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewer, new object[] { new KeyEventArgs(Keys.Control | Keys.OemPeriod) }));
                Assert.Equal(2, Ui.Run(() => scroll.Value));
                // Go To starts from the last record, so landing on 1 shows it searched back.
                Ui.Run(() => scroll.Value = count);
                Ui.Post(Ui.Find<Button>(one, "_btnGotoEntry").PerformClick);
                LogGotoForm go = Ui.WaitForForm<LogGotoForm>();
                DateTime firstTime = entries.First(e => e.ChannelSettings.Channel == 1).DateTime;
                Ui.Run(() =>
                {
                    // The date is typed as M/d/yyyy in the invariant culture, and the picker gets
                    // the record's hour with minutes and seconds zeroed: 14:37:05 becomes
                    // 14:00:00.
                    Ui.Find<TextBox>(go, "_txtDate").Text = firstTime.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
                    Ui.Find<DateTimePicker>(go, "_dtTimeSelect").Value = firstTime.Date.AddHours(firstTime.Hour);
                    Ui.Find<Button>(go, "_btnOK").PerformClick();
                });
                // The first channel 1 record is the earliest in that hour, so Go To selects record
                // 1.
                Ui.WaitFor(() => scroll.Value == 1);

                // The comment and class go to the log file.
                Ui.Run(() =>
                {
                    scroll.Value = 3;
                    Ui.Find<TextBox>(one, "_txtComment").Text = "bent pin";
                    Ui.Find<ComboBox>(one, "_cboClass").SelectedIndex = 2;
                    Ui.Find<Button>(one, "_btnSet").PerformClick();
                });
                // Reread from disk so the saved values are checked; record 3 is the third channel
                // 1 entry, ElementAt(2).
                CfmLogEntry commented = CfmDbLog.Read(log).Where(e => e.ChannelSettings.Channel == 1).ElementAt(2);
                Assert.Equal("bent pin", commented.Comment);
                Assert.Equal(2, commented.ClassID);

                // Zoom borrows the curve images until it closes; Config shows the settings of the record.
                CurveImage image = Ui.Run(() => Ui.All(one).OfType<CurveImage>().Single());
                Ui.Post(Item(viewer, "_tsZoom").PerformClick);
                ZoomForm zoom = Ui.WaitForForm<ZoomForm>();
                // While zoom is open the curve image control lives in the ZoomForm; after Close it
                // is back in the viewer and the zoom form is no longer modal.
                Assert.Same(zoom, Ui.Run(() => image.FindForm()));
                Ui.Run(zoom.Close);
                Ui.WaitFor(() => image.FindForm() == viewer && !zoom.Modal);
                Ui.Post(Item(viewer, "_tsConfig").PerformClick);
                SettingsForm settings = Ui.WaitForForm<SettingsForm>();
                // The count label reads the current record over the channel's total, four digits
                // each: record 3 of 12 shows 0003/0012.
                Assert.Equal("0003/" + count.ToString("0000"), Ui.Run(() => Ui.Find<Label>(settings, "_lblLogCount").Text));
                Ui.Run(() => Ui.Find<Button>(settings, "_btnCancel").PerformClick());

                // The pause box follows the channel tab: paused on channel 1, not on channel 2.
                CheckBox pause = Ui.Run(() => Ui.Find<CheckBox>(viewer, "_chkPauseRefresh"));
                TabControl tabs = Ui.Run(() => Ui.Find<TabControl>(viewer, "_tabChannels"));
                Ui.Run(() => { pause.Checked = true; tabs.SelectedIndex = 1; });
                // The pause box is per channel: checked on channel 1, it shows unchecked on
                // channel 2's tab and checked again on return.
                Assert.False(Ui.Run(() => pause.Checked));

                // On channel 2's tab, Config shows and exports channel 2's record.
                int record = Ui.Run(() => Ui.Find<HScrollBar>(channels[1], "_hScroll").Value);
                Ui.Post(Item(viewer, "_tsConfig").PerformClick);
                settings = Ui.WaitForForm<SettingsForm>();
                string[] lines = Ui.ExportCsv(settings);
                Assert.Contains("Channel Number, 2", lines);
                // The scroll value is 1-based, so record - 1 indexes channel 2's entries.
                Assert.Contains("Log record ID, " + entries.Where(e => e.ChannelSettings.Channel == 2).ElementAt(record - 1).Id, lines);
                Ui.Run(() => Ui.Find<Button>(settings, "_btnCancel").PerformClick());
                Ui.Run(() => tabs.SelectedIndex = 0);
                Assert.True(Ui.Run(() => pause.Checked));
                Ui.Run(() => pause.Checked = false);

                // Bound to the device, the viewer sends the learn curve, then run curves stepping on, by hand and by its timer.
                var sent = new List<string>();
                // Every frame sent on the device connection is kept as ASCII; the lock guards the
                // list against the test thread counting it while frames arrive.
                model.Connection.RawDataSent += (s, e) => { lock (sent) sent.Add(Encoding.ASCII.GetString(e.Bytes, e.Offset, e.Count)); };
                // Counts frames that contain LC and 1 followed by the kind; the waits below use L
                // after Send Learn and R after Send Run.
                Func<string, int> sends = kind => { lock (sent) return sent.Count(f => f.Contains("LC") && f.Contains("1" + kind)); };
                Ui.Run(() =>
                {
                    ((ToolStripDropDownButton)Item(viewer, "_tsComm")).DropDownItems[0].PerformClick();
                    // The first item of the connection drop-down binds the viewer to the device,
                    // and auto step is off so only the button clicks send.
                    Ui.Find<CheckBox>(viewer, "_chkAutoStep").Checked = false;
                    Item(viewer, "_tsSendLearn").PerformClick();
                    Item(viewer, "_tsSendRun").PerformClick();
                });
                Ui.WaitFor(() => sends("L") == 1 && sends("R") == 1);
                // From record 3, the single run send stepped the viewer on to record 4.
                Assert.Equal(4, Ui.Run(() => scroll.Value));
                Ui.Run(() =>
                {
                    Ui.Find<CheckBox>(viewer, "_chkAutoStep").Checked = true;
                    // With auto step back on and the timer set to 500, at least three run sends
                    // and record 6 show the timer keeps sending and stepping.
                    Ui.Find<NumericUpDown>(viewer, "_numTimer").Value = 500;
                    Item(viewer, "_tsStart").PerformClick();
                });
                Ui.WaitFor(() => sends("R") >= 3 && scroll.Value >= 6);
                Ui.Run(() => Item(viewer, "_tsStop").PerformClick());

                // Unbinding while the timer runs stops it.
                Ui.Run(() =>
                {
                    Item(viewer, "_tsStart").PerformClick();
                    ((ToolStripDropDownButton)Item(viewer, "_tsComm")).DropDownItems[0].PerformClick();
                });
                // _timerStep is private, so reflection reads whether it still runs after the
                // unbind.
                Assert.False(Ui.Run(() => ((Timer)typeof(LogViewForm).GetField("_timerStep", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer)).Enabled));

                Ui.Run(viewer.Close);
                // Closing the viewer leaves no 0.config file in the registry folder.
                Assert.False(File.Exists(CfmRegistry.DirPath + "0.config"));
                Disconnect(model);
            }
        }

        [Fact]
        public void ExportSplitsTheLogIntoCsvFilesOfAHundredEntries()
        {
            string source = Path.Combine(_dir, "source.fvdb");
            using (var device = new StandIn())
            {
                SignInAdmin();
                // One recorded entry is enough, because the export log is built from copies of it.
                Disconnect(ConnectAndRecord(device, source, 1));
            }
            string log = Path.Combine(_dir, "export.fvdb");
            // 150 copies of the first entry, so splitting at 100 gives one full file and one of
            // 50.
            CfmDbLog.Write(log, Enumerable.Range(0, 150).Select(i => CfmDbLog.Read(source)[0]).ToList());
            string csv = Path.Combine(_dir, "export.csv");

            Click("Tools", "Log CSV Exporter");
            ExportCsvForm form = Ui.WaitForForm<ExportCsvForm>();
            Ui.Post(Ui.Find<Button>(form, "_btnBrowseLog").PerformClick);
            Ui.AnswerFileDialog(log);
            // The text box shows only the file name, not the full path.
            Ui.WaitFor(() => Ui.Find<TextBox>(form, "_txtLogPath").Text == "export.fvdb");
            Ui.Post(Ui.Find<Button>(form, "_btnBrowseCsv").PerformClick);
            Ui.AnswerFileDialog(csv);
            Ui.WaitFor(() => Ui.Find<TextBox>(form, "_txtCsvPath").Text == "export.csv");
            Ui.Run(() =>
            {
                // With auto split on, each file holds at most 100 entries, and the rest go to a
                // file with (1) before the extension.
                Ui.Find<CheckBox>(form, "_chkAutoSplit").Checked = true;
                Ui.Find<Button>(form, "_btnExport").PerformClick();
            });
            Assert.Equal(Program.RM.GetString("EX_msgSuccess"), Ui.AnswerMessage());
            // An extension in capitals is stepped on too.
            Ui.Post(Ui.Find<Button>(form, "_btnBrowseCsv").PerformClick);
            Ui.AnswerFileDialog(Path.Combine(_dir, "upper.CSV"));
            Ui.WaitFor(() => Ui.Find<TextBox>(form, "_txtCsvPath").Text == "upper.CSV");
            Ui.Run(() => Ui.Find<Button>(form, "_btnExport").PerformClick());
            Assert.Equal(Program.RM.GetString("EX_msgSuccess"), Ui.AnswerMessage());
            Ui.Run(() => Ui.Find<Button>(form, "_btnClose").PerformClick());
            Ui.WaitFor(() => form.IsDisposed);

            string[] lines = File.ReadAllLines(csv);
            // 101 lines are the header plus 100 entries; export(1).csv holds the other 50 plus its
            // own header.
            Assert.Equal(101, lines.Length);
            Assert.StartsWith("\"Date/Time\",\"Comment\",", lines[0]);
            Assert.Equal(51, File.ReadAllLines(Path.Combine(_dir, "export(1).csv")).Length);
            // A capitalized .CSV extension is kept, and the split file is named upper(1).CSV.
            Assert.Equal(101, File.ReadAllLines(Path.Combine(_dir, "upper.CSV")).Length);
            Assert.Equal(51, File.ReadAllLines(Path.Combine(_dir, "upper(1).CSV")).Length);
        }

        /// <summary>Sets the X grid and the line thickness in the curve display dialog and saves them.</summary>
        private void SetCurveDisplay(bool xGrid, int thickness)
        {
            Click("Tools", "Curve Display Settings");
            CurveDisplayForm form = Ui.WaitForForm<CurveDisplayForm>();
            Ui.Run(() =>
            {
                Ui.Find<CheckBox>(form, "_chkXAxisGrid").Checked = xGrid;
                Ui.Find<NumericUpDown>(form, "_numThickness").Value = thickness;
                Ui.Find<Button>(form, "_btnSave").PerformClick();
            });
            // The dialog is disposed on save; waiting for that means the settings are written
            // before the caller reads them.
            Ui.WaitFor(() => form.IsDisposed);
        }

        [Fact]
        public void CurveDisplaySettingsAreSavedAndDrawnOnTheCurveImages()
        {
            CurveImage image = Ui.Run(() => Program.GetAllChannelControls().First().CfmChannel.CurveImage);
            // PreDecorators is a private delegate field, and the X grid is drawn when DrawXGrid is
            // in its invocation list.
            FieldInfo preDecorators = typeof(CurveImage).GetField("PreDecorators", BindingFlags.NonPublic | BindingFlags.Instance);
            // A null field counts as no grid.
            Func<bool> drawsXGrid = () => ((Delegate)preDecorators.GetValue(image))?.GetInvocationList().Contains(CurveDecorators.DrawXGrid) == true;

            SetCurveDisplay(true, 3);

            // The saved file holds the values as text, "True" and "3".
            XElement saved = XElement.Load(CfmRegistry.DirPath + "cfmsettings.xml");
            Assert.Equal("True", saved.Element("XGrid").Value);
            Assert.Equal("3", saved.Element("LineThickness").Value);
            // The change is waited for rather than asserted at once.
            Ui.WaitFor(drawsXGrid);

            SetCurveDisplay(false, 1);
            // Turning the grid off again must take DrawXGrid out of the list.
            Ui.WaitFor(() => !drawsXGrid());
        }
    }
}
