/*
 * Drives the program's calibration windows end to end through their controls, against a device
 * connected over TCP by the shared CalibrationDevice fixture. The fixture signs in as the
 * calibrate account, connects the first device window, and signs out again; when the test class is
 * done it signs in once more to disconnect. Each test opens the calibration from the main menu and
 * signs in again when needed. Helpers hand clicks to the UI thread through Ui, wait for the forms
 * those clicks open, and answer message boxes by checking their text. After each test, the
 * calibration forms are closed and the calibration record folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Pdf.IO;
using Talrenix.Cfm.Calibration;
using Talrenix.Cfm.Library;
using Talrenix.Communications;
using Xunit;

namespace ForceView.Tests
{
    /// <summary>The first device window connected to a stand-in whose stroke force sweeps its range.</summary>
    public sealed class CalibrationDevice : IDisposable
    {
        /// <summary>
        /// Runs once for the test class: it connects the first channel control's device window to
        /// Device through the Ethernet dialog, then leaves the program signed out.
        /// </summary>
        public CalibrationDevice()
        {
            Ui.Start();
            // The sweep option makes the stroke force change from stroke to stroke, which Accept
            // needs in order to see a new live peak each time.
            Device = new StandIn(options: " --sweep 8");
            try
            {
                // Signs in before touching the communication menu; the constructor signs out again
                // once the device is connected.
                SignIn(Program.SignIn);
                ChannelControl first = Ui.Run(() => Program.GetAllChannelControls().First());
                // Posted so the test thread can go on to wait for the TcpIPControl form that the
                // click opens.
                Ui.Post(() => Comm(first).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Ethernet...").PerformClick());
                TcpIPControl tcp = Ui.WaitForForm<TcpIPControl>();
                Ui.Run(() =>
                {
                    // The first two text boxes in control order take the address and the port, so
                    // reordering the dialog's boxes would break this.
                    TextBox[] boxes = tcp.Controls.OfType<TextBox>().ToArray();
                    boxes[0].Text = "127.0.0.1";
                    boxes[1].Text = Device.Port.ToString();
                    tcp.AcceptButton.PerformClick();
                });
                Model = first.CfmChannel.CfmModel;
                // Waits both for the connection and for every channel to have read its settings,
                // so tests can use Channels[1] and its calibration at once.
                Ui.WaitFor(() => Model.Connected && Model.Channels.All(c => c.Memory.ChannelSettings != null));
                // The calibration opens for the active device window, so this one is brought to
                // the front.
                Ui.Run(first.DeviceForm.Activate);
                Ui.Run(Program.SignOut);
            }
            catch
            {
                // xUnit cannot dispose a fixture whose constructor threw, so the device is
                // released here before rethrowing.
                Device.Dispose();
                throw;
            }
        }

        /// <summary>Starts the action, which asks for a sign-in, and signs in as the calibrate account.</summary>
        public static void SignIn(Action action)
        {
            // Posted because the action opens SignInForm, and the test must fill that form before
            // the action can finish.
            Ui.Post(action);
            SignInForm form = Ui.WaitForForm<SignInForm>();
            Ui.Run(() =>
            {
                TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = "calibrate";
                boxes[1].Text = "CALIBRATION_PASSWORD";
                form.AcceptButton.PerformClick();
            });
            // Returns only once Program.User shows the calibrate account, so callers can rely on
            // being signed in.
            Ui.WaitFor(() => Program.User.Username == CfmUser.CalibUsername);
        }

        public StandIn Device { get; }

        public CfmDeviceModel Model { get; }

        private static ToolStripDropDownButton Comm(ChannelControl cc)
        {
            // Matches either menu text, so the same button is found whether the device is
            // disconnected (showing Ethernet...) or connected (showing the localized disconnect
            // item). First throws if no such button exists.
            return AllButtons(cc.DeviceForm).First(b => b.DropDownItems.Cast<ToolStripItem>().Any(i => i.Text == "Ethernet..." || i.Text == Program.RM.GetString("LV_CommDisconnect")));
        }

        private static IEnumerable<ToolStripDropDownButton> AllButtons(Control root)
        {
            // Collects the drop-down buttons of the tool strips directly under root, then recurses
            // into every child control, so nested strips are found too.
            return root.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripDropDownButton>()).Concat(root.Controls.Cast<Control>().SelectMany(AllButtons));
        }

        public void Dispose()
        {
            // The constructor left the program signed out, so disconnecting starts by signing in
            // again.
            SignIn(Program.SignIn);
            Ui.Run(() =>
            {
                ChannelControl first = Program.GetAllChannelControls().First(cc => cc.CfmChannel == Model.Channels[0]);
                Comm(first).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == Program.RM.GetString("LV_CommDisconnect")).PerformClick();
            });
            // Waits both for the drop and for the model to report a single channel again, as it
            // did before reading the two-channel device.
            Ui.WaitFor(() => !Model.Connected && Model.ChannelCount == 1);
            Ui.Run(Program.SignOut);
            // Closed last, after the program has let go of the connection.
            Device.Dispose();
        }
    }

    /// <summary>The calibration, opened from the main window's Device menu for the active device window's device.</summary>
    public class CalibrationTests : IClassFixture<CalibrationDevice>, IDisposable
    {
        private readonly CalibrationDevice _device;
        /// <summary>
        /// Calibration records live in this folder under the registry directory; Dispose deletes it
        /// so no test sees another test's records.
        /// </summary>
        private readonly string _dir = Path.Combine(CfmRegistry.DirPath, "calibration");

        public CalibrationTests(CalibrationDevice device)
        {
            _device = device;
        }

        public void Dispose()
        {
            // The open forms are copied into an array first, because closing forms changes
            // Application.OpenForms. The array is reversed so that forms opened later, such as a
            // CalibrationForm over its CalibInfoForm, close before the form beneath them.
            foreach (Form form in Ui.Run(() => Application.OpenForms.Cast<Form>().Where(f => f is CalibrationForm || f is CalibInfoForm).Reverse().ToArray()))
            {
                Ui.Run(form.Close);
            }
            if (Directory.Exists(_dir))
            {
                Directory.Delete(_dir, true);
            }
        }

        private static void Click(Control root, string name)
        {
            // Posted because many of these buttons open a message box or form that the caller
            // answers next.
            Ui.Post(Ui.Find<Button>(root, name).PerformClick);
        }

        /// <summary>Device, Calibration...: signs in as the calibrate account when asked.</summary>
        private static CalibInfoForm Open()
        {
            Action click = () =>
            {
                // Menu texts are matched exactly as shown: &Device with its ampersand mnemonic,
                // and the localized calibration text followed by an ellipsis.
                var device = (ToolStripMenuItem)Program.MdiParent.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "&Device");
                device.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == Program.RM.GetString("Cal_Calibration") + "...").PerformClick();
            };
            // Clicking while not signed in as the calibrate account brings up the sign-in form,
            // which SignIn answers; otherwise the click alone is enough.
            if (Ui.Run(() => Program.User.Username) == CfmUser.CalibUsername)
            {
                Ui.Post(click);
            }
            else
            {
                CalibrationDevice.SignIn(click);
            }
            return Ui.WaitForForm<CalibInfoForm>();
        }

        /// <summary>Opens the calibration of the channel of the record, answering Yes to clearing the device's calibration.</summary>
        private static CalibrationForm StartCalibration(CalibInfoForm info, string serial, int channel = 1)
        {
            Ui.Run(() => Ui.Find<ComboBox>(info, "_cboCfmSerNo").Text = serial);
            // Button names end in the channel number, so channel 2 clicks _cmdCalPress2.
            Click(info, "_cmdCalPress" + channel);
            // The Yes answers the question about clearing the device's calibration, which is why
            // the slope and intercept read afterwards are zero.
            Ui.AnswerMessage(DialogResult.Yes);
            return Ui.WaitForForm<CalibrationForm>();
        }

        /// <summary>Accepts the next live peak with the reference reading and returns the CFM peak its row shows.</summary>
        private static float Accept(CalibrationForm form, double reference, int row)
        {
            Label live = Ui.Find<Label>(form, "_lblPeakActual");
            string before = Ui.Run(() => live.Text);
            // Waits for a live peak that differs from the one before and does not start with "0 ",
            // so each call takes a fresh, nonzero stroke rather than one a previous call accepted.
            Ui.WaitFor(() => live.Text != before && !live.Text.StartsWith("0 "));
            Click(form, "_cmdPeakEnter");
            PromptDevCalForm prompt = Ui.WaitForForm<PromptDevCalForm>();
            Ui.Run(() =>
            {
                // The prompt's first NumericUpDown takes the reference force for this stroke.
                prompt.Controls.OfType<NumericUpDown>().First().Value = (decimal)reference;
                prompt.AcceptButton.PerformClick();
            });
            // Row labels are numbered from 1, so row 0 reads _lblPeak1.
            Label peak = Ui.Find<Label>(form, "_lblPeak" + (row + 1));
            Ui.WaitFor(() => peak.Text.Length > 0);
            return float.Parse(Ui.Run(() => peak.Text));
        }

        /// <summary>Three rows of the first pass, then Calibrate with the expiry date offered; returns the CFM peaks.</summary>
        private static float[] FirstPass(CalibrationForm form)
        {
            // References 400, 1800 and 3600 fill rows 0, 3 and 7; the outer peaks, cfm[0] and
            // cfm[2], set the line that CalibratingAPress checks.
            float[] peaks = { Accept(form, 400, 0), Accept(form, 1800, 3), Accept(form, 3600, 7) };
            // Each AnswerMessage returns the text of the message it closed, which pins the order:
            // first pass complete, then calibrate success, then ready for sampling.
            Assert.Equal(Program.RM.GetString("msg_1stPassComplete"), Ui.AnswerMessage());
            Button calibrate = Ui.Find<Button>(form, "_cmdCalibrate");
            Ui.WaitFor(() => calibrate.Enabled);
            Ui.Post(calibrate.PerformClick);
            ExpiryDateForm expiry = Ui.WaitForForm<ExpiryDateForm>();
            // Accepts the expiry date the form offers, without changing it.
            Ui.Run(() => expiry.AcceptButton.PerformClick());
            Assert.Equal(Program.RM.GetString("msg_CalibrateSuccess"), Ui.AnswerMessage());
            Assert.Equal(Program.RM.GetString("msg_ReadyForCalibSampling"), Ui.AnswerMessage());
            return peaks;
        }

        [Fact]
        public void KeepsARecordPerSerialNumber()
        {
            CalibInfoForm info = Open();
            Ui.Run(() =>
            {
                Ui.Find<ComboBox>(info, "_cboCfmSerNo").Text = "ab/12";
                Ui.Find<TextBox>(info, "_txtCompName").Text = "Acme Presses";
                Ui.Find<TextBox>(info, "_txtCfmCalLimit").Text = "2.5";
                Ui.Find<Button>(info, "_cmdCancel").PerformClick();
            });
            // Cancel still writes the record: the serial "ab/12" is stored upper-cased, with its
            // slash turned into a hyphen in the file name.
            Assert.True(File.Exists(Path.Combine(_dir, "CFM_SN_AB-12.xml")));

            info = Open();
            ComboBox serial = Ui.Find<ComboBox>(info, "_cboCfmSerNo");
            // The list shows the serial upper-cased with its slash kept, and holds only this one
            // record because Dispose emptied the folder.
            Assert.Equal(new object[] { "AB/12" }, Ui.Run(() => serial.Items.Cast<object>().ToArray()));
            Ui.Run(() => serial.SelectedIndex = 0);
            Assert.Equal("Acme Presses", Ui.Run(() => Ui.Find<TextBox>(info, "_txtCompName").Text));
            Assert.Equal("2.5", Ui.Run(() => Ui.Find<TextBox>(info, "_txtCfmCalLimit").Text));

            Click(info, "_cmdReset");
            Assert.Equal(Program.RM.GetString("msg_ClearAllInformation"), Ui.AnswerMessage(DialogResult.Yes));
            Assert.Equal("", Ui.Run(() => serial.Text + Ui.Find<TextBox>(info, "_txtCompName").Text));
            Ui.Run(() => Ui.Find<Button>(info, "_cmdCancel").PerformClick());
            // Reset only clears the form; the saved record still holds the company name.
            Assert.Contains("Acme Presses", File.ReadAllText(Path.Combine(_dir, "CFM_SN_AB-12.xml")));
        }

        [Fact]
        public void CalibratingAPressWritesSlopeAndInterceptToTheDevice()
        {
            // Channels[1] is the second press, so the calibration is started for channel 2 to
            // match.
            CfmChannel channel = _device.Model.Channels[1];
            string date;
            // A nonzero calibration is written first, so the zeros read after answering Yes show
            // that the clear really happened.
            Assert.True(channel.WriteCalibration(12345, 67, "2020-01-01", 0, out date));
            CalibInfoForm info = Open();

            CalibrationForm form = StartCalibration(info, "CAL/1", 2);
            int slope, intercept, days;
            Assert.True(channel.ReadCalibration(out slope, out intercept, out days, out date));
            Assert.Equal(new[] { 0, 0 }, new[] { slope, intercept });

            float[] cfm = FirstPass(form);
            // The expected slope comes from the two outer points. With CFM peaks of 1000 and 9000,
            // m = 3200 / 8000 = 0.4. The device stores that as slope 4000 (m × 10000, rounded) and
            // intercept 3600 − 9000 × 0.4 = 0.
            double m = (3600 - 400) / (double)(cfm[2] - cfm[0]);
            Assert.True(channel.ReadCalibration(out slope, out intercept, out days, out date));
            Assert.Equal((int)Math.Round(m * 10000), slope);
            Assert.Equal((int)Math.Round(3600 - cfm[2] * m), intercept);

            Ui.Run(() => Ui.Find<Button>(form, "_cmdClose").PerformClick());
            Label state = Ui.Find<Label>(info, "_lblLastCalDate2");
            // Closing the calibration sets the info form's channel 2 state to the localized
            // calibrated text.
            Ui.WaitFor(() => state.Text == Program.RM.GetString("Cal_Calibrated"));
            Assert.True(channel.IsCalibrated);
            string record = File.ReadAllText(Path.Combine(_dir, "CFM_SN_CAL-1.xml"));
            // The record marks only channel 2 as complete.
            Assert.Contains("<IsCalibComplete2>true</IsCalibComplete2>", record);
            Assert.Contains("<IsCalibComplete1>false</IsCalibComplete1>", record);
        }

        [Fact]
        public void SecondPassWritesThePdfReport()
        {
            // A unique temp path keeps runs apart; the finally block deletes the file.
            string pdf = Path.Combine(Path.GetTempPath(), "fv-calibration-" + Guid.NewGuid().ToString("N") + ".pdf");
            CalibrationForm form = StartCalibration(Open(), "CAL/2");
            FirstPass(form);
            Button report = Ui.Find<Button>(form, "_cmdReport");
            // The report stays disabled until the second pass is done.
            Assert.False(Ui.Run(() => report.Enabled));

            // Second-pass rows 1, 4 and 6 take references that lie between those of the first
            // pass.
            Accept(form, 500, 1);
            Accept(form, 2100, 4);
            Accept(form, 3100, 6);
            Ui.WaitFor(() => report.Enabled);
            Ui.Post(report.PerformClick);
            // The report button opens a save dialog, which is answered with the temp path.
            Ui.AnswerFileDialog(pdf);
            // Waits for a nonempty file, since the report may still be being written after the
            // dialog closes.
            Ui.WaitFor(() => File.Exists(pdf) && new FileInfo(pdf).Length > 0);

            try
            {
                using (PdfSharp.Pdf.PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                {
                    Assert.Equal(1, document.PageCount);
                    Assert.Equal("CFM Calibration Report", document.Info.Title);
                }
            }
            finally
            {
                File.Delete(pdf);
                Ui.Run(() => Ui.Find<Button>(form, "_cmdClose").PerformClick());
            }
        }

        [Fact]
        public void CalibratingWithoutASerialNumberAsksForIt()
        {
            CalibInfoForm info = Open();

            // No serial number was entered, so the channel 1 calibrate button yields a message
            // instead of a CalibrationForm.
            Click(info, "_cmdCalPress1");

            Assert.Equal(Program.RM.GetString("msg_EnterSerialNo"), Ui.AnswerMessage());
            Assert.Empty(Ui.Run(() => Application.OpenForms.OfType<CalibrationForm>().ToArray()));
        }
    }
}
