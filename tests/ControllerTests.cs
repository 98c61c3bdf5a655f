/*
 * Checks the channel settings pages and the CSV export window without a device. Each settings test
 * builds a page inside Ui.Run and loads it with LoadValues from a cloned default IChannelSettings.
 * It then edits controls and reads the result back with UpdateValues. The export test writes a log
 * of three hand-built entries with CfmDbLog, then drives ExportCsvForm modally. A timer answers
 * the form's file dialogs and message boxes through private fields of Mono's Windows Forms, and
 * the test checks the CSV that results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Talrenix.Cfm;
using Talrenix.Cfm.Controller;
using Talrenix.Cfm.Controls;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.Utilities;
using Xunit;

namespace ForceView.Tests
{
    /// <summary>The settings pages and the CSV export on the program's UI thread, as X11 allows one.</summary>
    public class ControllerTests
    {
        public ControllerTests()
        {
            Ui.Start();
        }

        private static IChannelSettings Defaults()
        {
            // Returns a clone, so tests can change fields without touching
            // ChannelSettings.Default, which other tests read.
            return ChannelSettings.Default.Clone();
        }

        [Fact]
        public void GrossTolerancesPageShowsTenthsAndWritesThemBack()
        {
            Ui.Run(() =>
            {
                using (var page = new Settings.GrossTolerancesControl())
                {
                    IChannelSettings cs = Defaults();
                    // The page shows this value in tenths: 250 appears as 25, and 12.5 entered is
                    // written back as 125.
                    cs.TolGAreaUpper = 250;

                    page.Controller.LoadValues(cs, HardwareSettings.Default, DeviceSettings.Default);
                    var high = Ui.Find<NumericUpDown>(page, "_numHHigh");
                    Assert.Equal(25m, high.Value);
                    high.Value = 12.5m;
                    page.Controller.UpdateValues(cs, HardwareSettings.Default, DeviceSettings.Default);

                    Assert.Equal(125u, cs.TolGAreaUpper);
                }
            });
        }

        [Fact]
        public void SignatureAnalysisPageShowsRegionsAndWritesThemBack()
        {
            Ui.Run(() =>
            {
                using (var page = new Settings.SignatureAnalysisControl())
                {
                    IChannelSettings cs = Defaults();
                    cs.GrossAnaEnabled = GrossAnalysis.Area;
                    cs.AreaLimitLower = 20;

                    page.Controller.LoadValues(cs, HardwareSettings.Default, DeviceSettings.Default);
                    Assert.True(Ui.Find<CheckBox>(page, "_chkHRegion").Checked);
                    Assert.False(Ui.Find<CheckBox>(page, "_chkVRegion").Checked);
                    Assert.Equal(20m, Ui.Find<NumericUpDown>(page, "_numHCutoff1").Value);
                    // Checking the V region adds AreaFactor next to Area in GrossAnaEnabled.
                    Ui.Find<CheckBox>(page, "_chkVRegion").Checked = true;
                    Ui.Find<NumericUpDown>(page, "_numHCutoff1").Value = 15;
                    // The slope combo box holds AlignmentSlope values themselves, so the item is
                    // selected by value.
                    Ui.Find<ComboBox>(page, "_cbSlope").SelectedItem = AlignmentSlope.RisingEdge;
                    page.Controller.UpdateValues(cs, HardwareSettings.Default, DeviceSettings.Default);

                    Assert.Equal(GrossAnalysis.Area | GrossAnalysis.AreaFactor, cs.GrossAnaEnabled);
                    Assert.Equal(15, cs.AreaLimitLower);
                    Assert.Equal(AlignmentSlope.RisingEdge, cs.AlignmentSlope);
                }
            });
        }

        [Fact]
        public void RegionAnalysisPageLoadsAV1AboveTheV2OfTheChannelBefore()
        {
            Ui.Run(() =>
            {
                using (var page = new Settings.RegionAnalysisControl())
                {
                    IChannelSettings first = Defaults(), second = Defaults();
                    first.AFactLimit1 = 20;
                    first.AFactLimit2 = 30;
                    second.AFactLimit1 = 60;
                    second.AFactLimit2 = 80;

                    // After the first load, the V1 cutoff allows at most 30. The second load must
                    // raise the maximum to 80 before setting 60, because NumericUpDown throws
                    // ArgumentOutOfRangeException for a value above its maximum.
                    page.Controller.LoadValues(first, HardwareSettings.Default, DeviceSettings.Default);
                    page.Controller.LoadValues(second, HardwareSettings.Default, DeviceSettings.Default);

                    Assert.Equal(60m, Ui.Find<NumericUpDown>(page, "_numVCutoff1").Value);
                    Assert.Equal(80m, Ui.Find<NumericUpDown>(page, "_numVCutoff1").Maximum);
                }
            });
        }

        [Fact]
        public void SignatureCapturePageLeavesTheExternalTriggerOfNtSettingsAlone()
        {
            Ui.Run(() =>
            {
                using (var page = new Settings.SignatureCaptureControl())
                {
                    var errors = new List<Exception>();
                    // Errors the controller reports through ExceptionThrown are collected rather
                    // than shown, so the test can require that there are none.
                    page.Controller.ExceptionThrown += (s, e) => errors.Add(e);
                    IChannelSettings nt = new ChannelSettingsNT(new string('0', 141));
                    nt.TrigExtTimeout = 700;
                    nt.TrigDurationTime = 120;

                    page.Controller.LoadValues(nt, HardwareSettings.Default, DeviceSettings.Default);
                    Ui.Find<NumericUpDown>(page, "_numDuration").Value = 90;
                    // Only the duration is edited, from 120 to 90; the external trigger timeout of
                    // 700 must come through the write-back unchanged.
                    page.Controller.UpdateValues(nt, HardwareSettings.Default, DeviceSettings.Default);

                    Assert.Empty(errors);
                    Assert.Equal(90u, nt.TrigDurationTime);
                    Assert.Equal(700u, nt.TrigExtTimeout);
                }
            });
        }

        private static string Frame(string body)
        {
            // Frames a body as ResponseParser reads it: a 0x02 start character, the body, one
            // check character and a carriage return.
            string text = '\x02' + body;
            // The check character keeps the low six bits of the sum of all characters, 0x02
            // included, and sets 0x20, so it stays within 0x20 to 0x3F. A sum of 421 (0x1A5) gives
            // 0x25, '%'.
            return text + (char)((text.Sum(c => c) & 0x3F) | 0x20) + "\r";
        }

        private static CfmLogEntry Entry(byte channel)
        {
            // Six header bytes, 89 zero bytes and four more bytes make 99. Byte 2 then holds 100,
            // the length including the checksum byte appended last.
            var curve = new List<byte> { 0x01, 0, 0, (byte)'C', (byte)'R', 0x01 };
            curve.AddRange(new byte[89]);
            curve.AddRange(new byte[] { 0, 10, 0, 20 });
            curve[2] = (byte)(curve.Count + 1);
            // The checksum is the sum of all bytes before it, truncated to a byte.
            curve.Add((byte)curve.Sum(b => b));
            IChannelSettings cs = Defaults();
            // Setting Channel before formatting gives each entry's parsed settings its own channel
            // number.
            cs.Channel = channel;
            // The settings are formatted as text after "SCFF" or "SDFF", framed and parsed back,
            // so the entry holds what the parser yields from a device reply.
            return new CfmLogEntry
            {
                ChannelSettings = ((ChannelSettingsResponse)ResponseParser.AutoParse(CommOps.GetBytes(Frame("SCFF" + cs)))).Settings,
                DeviceSettings = ((DeviceSettingsResponse)ResponseParser.AutoParse(CommOps.GetBytes(Frame("SDFF" + DeviceSettings.Default)))).Settings,
                Mode = new ModeResponse(channel, Mode.Run),
                RunCurve = ResponseParser.Curve(curve.ToArray()),
                SensorUnits = "N",
            };
        }

        /// <summary>
        /// Answers the modal dialogs of Mono's Windows Forms as a user would: a file dialog gets
        /// the next path and OK, a message box is closed and its text kept.
        /// </summary>
        private static void Answer(Queue<string> paths, List<string> messages)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            // ToList copies the open forms first, since closing a message box changes
            // Application.OpenForms during the loop.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                // Mono gives a file dialog's form a private owner field pointing back to its
                // FileDialog; forms without that field, or with another owner, fall through to the
                // message box check.
                var field = open.GetType().GetField("owner", Private);
                var dialog = field == null ? null : field.GetValue(open) as FileDialog;
                // Each file dialog takes the next queued path, so the queue must follow the order
                // in which the dialogs open: the log first, then the CSV. Dequeue throws if the
                // queue is empty.
                if (dialog != null)
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = paths.Dequeue();
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
                }
                else if (open.GetType().Name == "MessageBoxForm")
                {
                    // The message text is read before the form is closed.
                    messages.Add((string)open.GetType().GetField("msgbox_text", Private).GetValue(open));
                    open.Close();
                }
            }
        }

        [Fact]
        public void ExportCsvWritesOneRowPerLogEntry()
        {
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".fvdb");
            string csv = Path.ChangeExtension(log, ".csv");
            // Three entries, two for channel 1 and one for channel 2, so the CSV should have a
            // header and three rows.
            Assert.True(CfmDbLog.Write(log, new List<CfmLogEntry> { Entry(1), Entry(2), Entry(1) }));
            var paths = new Queue<string>(new[] { log, csv });
            var messages = new List<string>();

            Ui.Run(() =>
            {
                var form = new ExportCsvForm();
                ExportCsvController controller = form.Controller;
                // A Windows Forms timer ticks on the UI thread even while a modal dialog runs its
                // loop, so it can answer the dialogs the buttons open.
                var robot = new Timer { Interval = 100 };
                robot.Tick += delegate
                {
                    Answer(paths, messages);
                    // The export button comes back once the message of the finished export is closed.
                    if (messages.Count > 0 && Ui.Find<Button>(form, "_btnExport").Enabled)
                        form.Close();
                };
                // Once the log is loaded, the CSV path is browsed and the export started.
                // BeginInvoke lets the LogEnd handler return before those clicks run.
                controller.LogEnd += delegate
                {
                    form.BeginInvoke((Action)(() =>
                    {
                        Ui.Find<Button>(form, "_btnBrowseCsv").PerformClick();
                        Ui.Find<Button>(form, "_btnExport").PerformClick();
                    }));
                };
                form.Shown += delegate
                {
                    robot.Start();
                    // Deferred until the form is shown, so the first dialog opens over a visible
                    // form while ShowDialog is already running.
                    form.BeginInvoke((Action)(() => Ui.Find<Button>(form, "_btnBrowseLog").PerformClick()));
                };
                // Blocks until the timer closes the form after the export; the timer is disposed
                // only then.
                form.ShowDialog();
                robot.Dispose();
            });

            // Exactly one message, the success text, shows that no error box came up during the
            // export.
            Assert.Equal(new[] { CfmOps.RM.GetString("EX_msgSuccess") }, messages);
            string[] lines = File.ReadAllLines(csv);
            // One header line plus one row per log entry.
            Assert.Equal(4, lines.Length);
            Assert.StartsWith("\"Date/Time\",\"Comment\",", lines[0]);
        }
    }
}
