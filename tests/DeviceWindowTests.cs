/*
 * Drives the MDI device window through its own tool-strip items, menus and dialogs, and reaches
 * private fields and methods by reflection through Get. Every test gets a new instance, but all
 * share one main form, one DeviceForm and its CfmDeviceModel. The constructor and Dispose
 * therefore put that shared window back to one unconnected channel with the default user signed
 * in. Connections are made to a StandIn device that each test disposes through its using block.
 * Control work goes through Ui.Run; clicks whose handlers open a modal dialog go through Ui.Post,
 * and the test then answers the dialog with Ui.WaitForForm, SignIn, Ui.AnswerFileDialog or
 * Ui.AnswerMessage.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Talrenix.Cfm.Controller;
using Talrenix.Cfm.Controls;
using Talrenix.Cfm.Imaging;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Communications;
using Talrenix.Imaging;
using Talrenix.PcControls;
using Xunit;

namespace ForceView.Tests
{
    /// <summary>The device window's jobs through its own menus and buttons, against the device stand-in.</summary>
    public class DeviceWindowTests : IDisposable
    {
        private const string AdminPassword = "<admin-password>";
        /// <summary>
        /// Used by Get, Drag and the OnOverlapMode call so that designer fields and protected
        /// methods are found as well as public ones.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// The main form returned by Ui.Start; its _mSignIn and _mExportSettings items are clicked
        /// through Get.
        /// </summary>
        private readonly MainForm _main;
        /// <summary>
        /// The first DeviceForm among the main form's MDI children; every tool-strip name passed to
        /// Item is looked up on it.
        /// </summary>
        private readonly DeviceForm _form;
        /// <summary>
        /// Read once here, so every later wait on Connected or ChannelCount looks at this same
        /// model object.
        /// </summary>
        private readonly CfmDeviceModel _model;
        /// <summary>
        /// Forms a test shows outside the modal flow, such as the overlap view and the data
        /// tracker's form; Dispose disposes each one.
        /// </summary>
        private readonly List<Form> _opened = new List<Form>();

        public DeviceWindowTests()
        {
            _main = Ui.Start();
            // First throws when the main form has no DeviceForm child, so no test runs without the
            // window.
            _form = Ui.Run(() => _main.MdiChildren.OfType<DeviceForm>().First());
            _model = Get<CfmDeviceModel>(_form, "CurrentModel");
            // Stopping and then starting the idle timer makes its interval count again from the
            // start of each test.
            Ui.Run(() =>
            {
                Program.IdleTimer.Stop();
                Program.IdleTimer.Start();
            });
        }

        /// <summary>
        /// Ends the dialogs a failed test left open, innermost first, until no new one comes;
        /// closes what the test opened, disconnects and signs the default user in again, without
        /// dialogs.
        /// </summary>
        public void Dispose()
        {
            // Runs at most 50 rounds of about 100 ms each, so roughly 5 seconds of sleeping at
            // most, and stops as soon as no open form is modal.
            for (int i = 0; i < 50 && Ui.Run(() => Application.OpenForms.Cast<Form>().Any(f => f.Modal)); i++)
            {
                Ui.Run(() =>
                {
                    // Reverse puts the last opened dialog first. ToArray copies the list first,
                    // because closing a form changes Application.OpenForms. Setting DialogResult
                    // on a modal form ends its modal loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().ToArray())
                        f.DialogResult = DialogResult.Cancel;
                });
                // Gives the ended loops time to return, so that a dialog opened by the one just
                // closed can appear before the next check.
                Thread.Sleep(100);
            }
            Ui.Run(() => _opened.ForEach(f => f.Dispose()));
            // Admin is set before closing the connection, so the close runs with every privilege.
            // SetUser opens no sign-in dialog.
            SetUser(CfmUser.AdminUsername);
            // Skipped when ConnectionArgs is null, which is the case for tests that never connect,
            // such as the rename and zoom tests.
            if (Ui.Run(() => _model.ConnectionArgs != null))
            {
                Click("_tsCommClose");
                // ChannelCount of 1 is the window's unconnected layout; the next test's Connect
                // waits for 2, so it must not start from a half-closed state.
                Ui.WaitFor(() => !_model.Connected && _model.ChannelCount == 1);
            }
            SetUser(CfmUser.DefaultUsername);
        }

        private static void SetUser(string name)
        {
            // Invokes Program's non-public static SetUser with the user record from UserDatabase,
            // so the change is made without a sign-in dialog.
            Ui.Run(() => typeof(Program).GetMethod("SetUser", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Program.UserDatabase.GetUser(name) }));
        }

        private static T Get<T>(object o, string name)
        {
            // A field of that name is tried first, then a property. If there is neither,
            // GetProperty returns null and the GetValue call throws a NullReferenceException; a
            // wrong T throws InvalidCastException.
            FieldInfo field = o.GetType().GetField(name, Members);
            return (T)(field != null ? field.GetValue(o) : o.GetType().GetProperty(name, Members).GetValue(o));
        }

        private ToolStripItem Item(string name)
        {
            return Get<ToolStripItem>(_form, name);
        }

        /// <summary>Clicks the item, or the button part of a split button.</summary>
        private void Click(string item)
        {
            // The whole click runs inside one Ui.Run, so Click returns only after the handler has
            // returned.
            Ui.Run(() =>
            {
                var split = Item(item) as ToolStripSplitButton;
                if (split != null)
                    split.PerformButtonClick();
                else
                    Item(item).PerformClick();
            });
        }

        /// <summary>Starts a click whose handler opens a modal dialog.</summary>
        private void Post(string item)
        {
            Ui.Post(() => Item(item).PerformClick());
        }

        private CfmChannel Channel(int number)
        {
            // Tests number channels from 1 while Channels is indexed from 0, so Channel(2) reads
            // Channels[1].
            return Ui.Run(() => _model.Channels[number - 1]);
        }

        /// <summary>
        /// Answers the sign-in dialog and waits until it is gone, as its modal loop would run
        /// a click posted meanwhile while the previous user is still signed in.
        /// </summary>
        private static void SignIn(string user, string password)
        {
            // The first TextBox in the form's Controls gets the user name and the second gets the
            // password, which depends on the order of the dialog's controls.
            SignInForm form = Ui.WaitForForm<SignInForm>();
            Ui.Run(() =>
            {
                TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = user;
                boxes[1].Text = password;
                ((Button)form.AcceptButton).PerformClick();
            });
            Ui.WaitFor(() => !form.Visible);
        }

        /// <summary>Signs admin in through File, Sign In, unless admin is signed in.</summary>
        private void Admin()
        {
            // Skips the dialog when admin is already the user, because File, Sign In would
            // otherwise ask for a sign-in that nothing answers.
            if (Ui.Run(() => Program.User.Username) != CfmUser.AdminUsername)
            {
                // Posted, because the menu item opens the modal SignInForm and SignIn must answer
                // it from the test thread.
                Ui.Post(() => Get<ToolStripMenuItem>(_main, "_mSignIn").PerformClick());
                SignIn(CfmUser.AdminUsername, AdminPassword);
            }
        }

        private ToolStripItem[] CommItems()
        {
            // Read again on every call, because the drop-down's items change with the connection:
            // while connected only _tsCommClose is listed, and after a close Ethernet... comes
            // back.
            return Ui.Run(() => Get<ToolStripDropDownButton>(_form, "_tsComm").DropDownItems.Cast<ToolStripItem>().ToArray());
        }

        /// <summary>
        /// Connects, signs admin in when asked, then waits until both channels of the stand-in have
        /// their tabs and settings read from it, not those channel 1 kept from an earlier device.
        /// </summary>
        private void Connect(Action connect)
        {
            // Captured before connecting, so that the wait below can tell, by reference, settings
            // read from the new device from those channel 1 already held.
            IChannelSettings kept = Channel(1).Memory.ChannelSettings;
            connect();
            // A user without the Connection right is asked to sign in when connecting, and admin
            // answers. A user who has the right gets no dialog, so none is waited for.
            if (Ui.Run(() => !Program.User.Connection))
                SignIn(CfmUser.AdminUsername, AdminPassword);
            // Four conditions must all hold: connected, two channels in the model, two
            // ChannelControls in the window, and for each channel fresh settings plus a run curve.
            Ui.WaitFor(() => _model.Connected && _model.ChannelCount == 2 && Get<List<ChannelControl>>(_form, "ChannelControls").Count == 2
                && _model.Channels.All(c => c.Memory.ChannelSettings != null && c.Memory.ChannelSettings != kept && c.Memory.RunCurve != null));
        }

        /// <summary>Ethernet... in the connection drop-down and the address of a stand-in with these options.</summary>
        private StandIn ConnectEthernet(string options = "")
        {
            // Ethernet passes false and reads device.Port, while the serial and USB tests pass
            // true and read SerialPath. The options string is handed to StandIn unchanged.
            var device = new StandIn(false, options);
            Connect(() =>
            {
                // Posted, because the Ethernet... item opens the TcpIPControl dialog modally.
                Ui.Post(() => CommItems().First(i => i.Text == "Ethernet...").PerformClick());
                TcpIPControl tcp = Ui.WaitForForm<TcpIPControl>();
                Ui.Run(() =>
                {
                    // The first box takes the loopback address and the second takes the port the
                    // device listens on.
                    TextBox[] boxes = tcp.Controls.OfType<TextBox>().ToArray();
                    boxes[0].Text = "127.0.0.1";
                    boxes[1].Text = device.Port.ToString();
                    ((Button)tcp.AcceptButton).PerformClick();
                });
            });
            // Returned so that the test's using block disposes the device once the test ends.
            return device;
        }

        /// <summary>Clicks the learn command and waits until each channel reports it learned.</summary>
        private void Learn(string item, params int[] numbers)
        {
            // The channels are resolved and their handlers attached before the click, so that a
            // learn finishing at once is still counted.
            CfmChannel[] channels = numbers.Select(Channel).ToArray();
            // Keyed by sender, so each channel counts once however often it raises Learned. A
            // concurrent dictionary, because the test thread polls it while the handler adds to
            // it.
            var learned = new ConcurrentDictionary<object, bool>();
            EventHandler handler = (s, e) => learned[s] = true;
            foreach (CfmChannel c in channels)
                c.Learned += handler;
            Click(item);
            Ui.WaitFor(() => channels.All(learned.ContainsKey));
            // Detached so that learns in later tests on the same channels do not write into this
            // dictionary.
            foreach (CfmChannel c in channels)
                c.Learned -= handler;
        }

        private IChannelSettings ChannelSettingsOnDevice(int number)
        {
            // Tests compare this with channel.Memory.ChannelSettings to show that a change reached
            // the device as well as the window.
            return Channel(number).ReadChannelSettings();
        }

        /// <summary>Raises the control's own mouse events, as a drag with the left button does.</summary>
        private static void Drag(Control control, int x, int y, int dx, int dy)
        {
            // Each step carries a factor for the offset. Drag(c, 100, 50, 0, -15) presses at (100,
            // 50), then moves to and releases at (100, 35). Invoking the protected OnMouse methods
            // raises the control's handlers without real input.
            foreach (var step in new[] { Tuple.Create("OnMouseDown", 0), Tuple.Create("OnMouseMove", 1), Tuple.Create("OnMouseUp", 1) })
                typeof(Control).GetMethod(step.Item1, Members).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x + dx * step.Item2, y + dy * step.Item2, 0) });
        }
    
        [Fact]
        public void EthernetConnectsFromTheConnectionMenuAndDisconnects()
        {
            using (ConnectEthernet())
            {
                Assert.Contains("127.0.0.1", Ui.Run(() => _form.Text));
                // While connected, the drop-down offers only the close item and no new connection.
                Assert.Equal(new[] { Item("_tsCommClose") }, CommItems());

                Click("_tsCommClose");

                Ui.WaitFor(() => !_model.Connected && _model.ChannelCount == 1);
                Assert.Contains(CommItems(), i => i.Text == "Ethernet...");
                // A close made by the user clears the auto-connect record, so the device is not
                // connected again at the next start.
                Assert.False(Ui.Run(() => _model.Registry.AC.Enabled));
            }
        }

        /// <summary>
        /// Mono lists only /dev/ttyS*, ttyUSB* and ttyACM* as serial ports, so the pty of the
        /// stand-in gets the item the menu gives each listed port.
        /// </summary>
        [Fact]
        public void SerialConnectsFromAPortItemOfTheConnectionMenu()
        {
            using (var device = new StandIn(true))
            {
                var handlers = Get<ConnectHandlers>(_form, "_ch");
                // Made with the device's path as its text and the window's own Serial handler,
                // then added to the drop-down like the item of a listed port.
                var port = new ToolStripMenuItem(device.SerialPath, null, handlers.Serial);
                Ui.Run(() => Get<ToolStripDropDownButton>(_form, "_tsComm").DropDownItems.Add(port));
                Connect(() => Ui.Post(port.PerformClick));

                // Shows that the port item opened a SerialConnection and not some other kind.
                Assert.IsType<SerialConnection>(Ui.Run(() => _model.Connection));
                Assert.Contains(device.SerialPath, Ui.Run(() => _form.Text));
            }
        }

        [Fact]
        public void UsbConnectsFromTheListedFtdiDevice()
        {
            using (var device = new StandIn(true))
            {
                // With "CFM7=<path>", the wait below expects the item "USB CFM7", so the name
                // before the equals sign follows "USB " in the menu.
                Environment.SetEnvironmentVariable("FTDI_DEVICES", "CFM7=" + device.SerialPath);
                try
                {
                    // Waited for rather than checked once, because the item does not have to be in
                    // the drop-down at the moment the variable is set.
                    Ui.WaitFor(() => CommItems().Any(i => i.Text == "USB CFM7"));
                    Connect(() => Ui.Post(CommItems().First(i => i.Text == "USB CFM7").PerformClick));

                    Assert.IsType<UsbConnection>(Ui.Run(() => _model.Connection));
                }
                finally
                {
                    // Cleared in finally so that later tests never list the device, even when this
                    // one fails.
                    Environment.SetEnvironmentVariable("FTDI_DEVICES", null);
                }
            }
        }

        [Fact]
        public void LearnTeachesTheCurrentChannelThenAllChannels()
        {
            using (ConnectEthernet())
            {
                // _tsLearn teaches only the current channel, channel 1. _tsLearnAllChannels then
                // has to report a learn from both channels.
                Learn("_tsLearn", 1);
                Assert.NotEmpty(Ui.Run(() => Channel(1).CurveImage.LearnCurve.Data));

                Learn("_tsLearnAllChannels", 1, 2);
                Assert.NotEmpty(Ui.Run(() => Channel(2).CurveImage.LearnCurve.Data));
            }
        }
    
        [Fact]
        public void RunCurvesShowInTheCurveImageTrendsAndCounters()
        {
            using (ConnectEthernet())
            {
                Learn("_tsLearn", 1);
                CfmChannel channel = Channel(1);
                ChannelControl cc = Ui.Run(() => Get<List<ChannelControl>>(_form, "ChannelControls").First(c => c.CfmChannel == channel));
                Label[] counters = Get<Label[]>(cc.CounterControl, "_values");

                // The first two counters together reaching 2 means at least two cycles were
                // counted since the learn.
                Ui.WaitFor(() => uint.Parse(counters[0].Text) + uint.Parse(counters[1].Text) >= 2);
                Ui.WaitFor(() => ((TrendGraphState)channel.Trends[0].State).Readings.Count >= 2);
                // The curve image must show the very run curve the channel holds, and the pass
                // counter must agree with that curve's CtrPass.
                Ui.WaitFor(() => channel.Memory.RunCurve == channel.CurveImage.RunCurve && channel.Memory.RunCurve.CtrPass.ToString() == counters[0].Text);
                ChannelControl second = Ui.Run(() => Get<List<ChannelControl>>(_form, "ChannelControls").First(c => c.CfmChannel == Channel(2)));
                // Every counter title of the second channel must end in a colon, that is, carry a
                // title text and not be left blank.
                Assert.All(Ui.Run(() => Get<Label[]>(second.CounterControl, "_titles").Select(l => l.Text).ToArray()), text => Assert.EndsWith(":", text));
            }
        }

        /// <summary>Region Accept writes what the curve image shows for the box the user dragged.</summary>
        [Fact]
        public void RegionsEditedOnTheCurveAreWrittenWhenAccepted()
        {
            using (ConnectEthernet())
            {
                // Both region boxes are switched on first, because the region items follow the
                // device's region analysis settings.
                Configure("SignatureAnalysisControl", page =>
                {
                    Ui.Find<CheckBox>(page, "_chkHRegion").Checked = true;
                    Ui.Find<CheckBox>(page, "_chkVRegion").Checked = true;
                });
                Learn("_tsLearn", 1);
                CfmChannel channel = Channel(1);
                CurveImage curve = channel.CurveImage;
                var state = (CurveImageState)curve.State;

                foreach (string region in new[] { "_tsRegionsH", "_tsRegionsV" })
                {
                    // Both the region item and the _tsRegions item must be enabled, which happens
                    // only once the learn is shown.
                    Ui.WaitFor(() => Item(region).Enabled && Item("_tsRegions").Enabled);
                    Click(region);
                    Ui.Run(() =>
                    {
                        // The press is in the middle of the learned region box. The H box is
                        // dragged 15 px up and the V box 15 px right, so each moves only along its
                        // own axis.
                        Rectangle box = region == "_tsRegionsH" ? state.LearnData.HRRectangle : state.LearnData.VRRectangle;
                        Drag(curve, box.X + box.Width / 2, box.Y + box.Height / 2, region == "_tsRegionsH" ? 0 : 15, region == "_tsRegionsH" ? -15 : 0);
                        curve.Refresh();
                    });
                    ushort lower = 0, upper = 0;
                    Ui.Run(() =>
                    {
                        // The limits are worked out from the curve state after the drag, the same
                        // values the image shows. The first Button on the curve is the region's
                        // Accept.
                        if (region == "_tsRegionsH")
                            CfmOps.FindHRValues(state, out lower, out upper);
                        else
                            CfmOps.FindVRValues(state, out lower, out upper);
                        curve.Controls.OfType<Button>().First().PerformClick();
                    });

                    // The H region goes to AreaLimitLower and AreaLimitUpper, while the V region
                    // goes to AFactLimit1 and AFactLimit2.
                    Func<IChannelSettings, bool> written = cs => region == "_tsRegionsH" ? cs.AreaLimitLower == lower && cs.AreaLimitUpper == upper : cs.AFactLimit1 == lower && cs.AFactLimit2 == upper;
                    // The window's copy is waited for first, and then the device is read once to
                    // confirm that the write reached it.
                    Ui.WaitFor(() => written(channel.Memory.ChannelSettings));
                    Assert.True(written(ChannelSettingsOnDevice(1)));
                    // After Accept the curve image carries no button, so the next region starts
                    // clean.
                    Assert.Empty(Ui.Run(() => curve.Controls.OfType<Button>().ToArray()));
                }
            }
        }

        /// <summary>Drags the upper line of channel 1's peak trend up; returns the device's upper peak tolerance before the drag.</summary>
        private uint DragPeakTolerance()
        {
            // Trends[0] is the peak trend, the one whose upper line sets TolGPeakUpper.
            TrendGraph trend = Channel(1).Trends[0];
            var state = (TrendGraphState)trend.State;
            // Waits for a reading and a drawn upper line, because before that UpperPixelCount is 0
            // and the press would miss the line.
            Ui.WaitFor(() => state.Readings.Count > 0 && state.Positions.UpperPixelCount > 0);
            uint before = ChannelSettingsOnDevice(1).TolGPeakUpper;
            // The upper line lies at TargetPosition minus UpperPixelCount. With 120 and 30 the
            // press is at y 90 and the release at y 70. Posted, because the drag ends in a modal
            // question.
            Ui.Post(() => Drag(trend, trend.Width / 2, (int)(state.Positions.TargetPosition - state.Positions.UpperPixelCount), 0, -20));
            return before;
        }

        [Fact]
        public void DraggedToleranceIsWrittenAfterConfirmation()
        {
            using (ConnectEthernet())
            {
                Learn("_tsLearn", 1);
                Dictionary<string, Control> pages;
                SettingsForm form = OpenConfig(out pages);
                Ui.Run(() => Get<Button>(form, "_btnCancel").PerformClick());
                uint before = DragPeakTolerance();

                // Answers Yes to the question the drag raised, which lets the new tolerance be
                // written.
                Ui.AnswerMessage(DialogResult.Yes);

                Ui.WaitFor(() => Channel(1).Memory.ChannelSettings.TolGPeakUpper != before);
                Assert.Equal(Channel(1).Memory.ChannelSettings.TolGPeakUpper, ChannelSettingsOnDevice(1).TolGPeakUpper);
                form = OpenConfig(out pages);
                // The page shows the device value in tenths, so 75 on the device shows as 7.5 in
                // _numPeakHigh.
                Assert.Equal(ChannelSettingsOnDevice(1).TolGPeakUpper / 10m, Ui.Run(() => Ui.Find<NumericUpDown>(pages["GrossTolerancesControl"], "_numPeakHigh").Value));
                Ui.Run(() => Get<Button>(form, "_btnCancel").PerformClick());
            }
        }

        [Fact]
        public void DraggingIsRefusedForAUserWithoutThePrivilege()
        {
            using (ConnectEthernet())
            {
                Learn("_tsLearn", 1);
                // Posted sign-in as the default user with an empty password, so the drag that
                // follows is made without the privilege.
                Ui.Post(() => Get<ToolStripMenuItem>(_main, "_mSignIn").PerformClick());
                SignIn(CfmUser.DefaultUsername, "");
                uint before = DragPeakTolerance();

                // The drag asks for a sign-in again; answering as the same user leads to the
                // refusal message.
                SignIn(CfmUser.DefaultUsername, "");
                Assert.Contains("may not", Ui.AnswerMessage());

                Ui.WaitFor(() => !Channel(1).Trends[0].IsDragging);
                // Neither the device value nor the committed state of the trend changes when the
                // drag is refused.
                Assert.Equal(before, ChannelSettingsOnDevice(1).TolGPeakUpper);
                Assert.False(Ui.Run(() => Channel(1).Trends[0].IsDraggingCommitted));
            }
        }

        /// <summary>
        /// Opens the configuration dialog, once the one shown before has gone, and returns it with
        /// its pages by type name.
        /// </summary>
        private SettingsForm OpenConfig(out Dictionary<string, Control> pages)
        {
            // The dialog is the one Program.SettingsForm object shown again, so it must be hidden
            // first; otherwise WaitForForm could return the old showing.
            Ui.WaitFor(() => !Program.SettingsForm.Visible && Item("_tsConfig").Enabled);
            Post("_tsConfig");
            SettingsForm form = Ui.WaitForForm<SettingsForm>();
            // Each list entry is an IController whose Controller.ParentControl is the page. Keying
            // by type name makes ToDictionary throw if two pages share a type.
            pages = Ui.Run(() => Get<ListBox>(form, "_lbSettings").Items.Cast<IController>().Select(c => c.Controller.ParentControl).ToDictionary(c => c.GetType().Name));
            return form;
        }

        /// <summary>Changes the page of the configuration dialog, applies it and waits until the device window has read the settings back.</summary>
        private void Configure(string page, Action<Control> change)
        {
            Dictionary<string, Control> pages;
            SettingsForm form = OpenConfig(out pages);
            Ui.Run(() => change(pages[page]));
            Apply(form);
        }

        private void Apply(SettingsForm form)
        {
            // Save applies the dialog; the wait ends only after the dialog hides and the config
            // item is enabled again.
            Ui.Run(() => Get<Button>(form, "_btnSave").PerformClick());
            Ui.WaitFor(() => !form.Visible && Item("_tsConfig").Enabled);
        }

        /// <summary>
        /// Maps a page type name to the field of one control and a new value. Values are decimals
        /// for NumericUpDown and bools for check and radio boxes, matching what ValueOf returns, so
        /// Assert.Equal compares the same types.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, object>> Changes = new Dictionary<string, Tuple<string, object>>
        {
            { "SignatureCaptureControl", Tuple.Create("_numStartLevel", (object)9m) },
            { "SignatureAnalysisControl", Tuple.Create("_numHeight", (object)70m) },
            { "GrossTolerancesControl", Tuple.Create("_numPeakHigh", (object)7.5m) },
            { "SigmaTolerancesControl", Tuple.Create("_numSigmaLimit", (object)3.5m) },
            { "AtrSettingsControl", Tuple.Create("_chkATR", (object)true) },
            { "ChannelSettingsControl", Tuple.Create("_numRange", (object)10000m) },
            { "LearnParametersControl", Tuple.Create("_numMinCycles", (object)4m) },
            { "MachineControlControl", Tuple.Create("_numGross", (object)2m) },
            { "MachineInterfaceControl", Tuple.Create("_numOKDelay", (object)10m) },
            { "BasicAdvancedControl", Tuple.Create("_rdoBasic", (object)true) },
        };

        private static object ValueOf(Control c)
        {
            var number = c as NumericUpDown;
            if (number != null)
                return number.Value;
            var check = c as CheckBox;
            // Any control that is neither a NumericUpDown nor a CheckBox is cast to RadioButton,
            // which throws for other types.
            return check != null ? check.Checked : ((RadioButton)c).Checked;
        }

        [Fact]
        public void ConfigurationChangedOnEveryPageIsAppliedAndReadBack()
        {
            using (ConnectEthernet())
            {
                Dictionary<string, Control> pages;
                SettingsForm form = OpenConfig(out pages);
                // Compared without regard to order, so a page added to or dropped from the dialog
                // fails this test until Changes matches it.
                Assert.Equal(Changes.Keys.OrderBy(k => k), pages.Keys.OrderBy(k => k));
                foreach (var change in Changes)
                {
                    Control control = Ui.Run(() => Ui.Find<Control>(pages[change.Key], change.Value.Item1));
                    // Each target value must differ from the current one, so a value read back
                    // later can only have come from the change.
                    Assert.NotEqual(change.Value.Item2, Ui.Run(() => ValueOf(control)));
                    if (control is RadioButton)
                    {
                        // Posted, because choosing basic mode shows a message box that
                        // AnswerMessage then closes.
                        Ui.Post(() => ((RadioButton)control).PerformClick());
                        Ui.AnswerMessage();
                    }
                    else if (control is CheckBox)
                        Ui.Run(() => ((CheckBox)control).Checked = (bool)change.Value.Item2);
                    else
                        Ui.Run(() => ((NumericUpDown)control).Value = (decimal)change.Value.Item2);
                }
                Apply(form);
                // GetString returns the key itself when no text exists, so the match holds in any
                // language.
                Ui.WaitFor(() => Item("_tsStatusLabel").Text == Program.RM.GetString("msg_SettingsWritten"));

                // The dialog shows the settings read back; basic mode is shown device-wide from whichever
                // channel's settings came last, so the device's channel 1 is asked for it. A chopper
                // station of 0 leaves its box empty, and the export still writes its row.
                HardwareSettings hardware = Channel(1).ReadHardwareSettings();
                hardware.ChopStation = 0;
                Assert.True(Channel(1).CfmModel.Write(hardware));
                form = OpenConfig(out pages);
                foreach (var change in Changes.Where(c => c.Key != "BasicAdvancedControl"))
                    Assert.Equal(change.Value.Item2, Ui.Run(() => ValueOf(Ui.Find<Control>(pages[change.Key], change.Value.Item1))));
                string chopStation = Ui.Run(() => Ui.Find<Label>(pages["MachineInterfaceControl"], "_lblChopperStation").Text);
                Assert.Contains(Ui.ExportCsv(form), line => line.Contains(chopStation));
                Ui.Run(() => Get<Button>(form, "_btnCancel").PerformClick());
                // The 7.5 typed on the peak tolerance page is stored on the device as 75.
                Assert.Equal(75u, ChannelSettingsOnDevice(1).TolGPeakUpper);
                Assert.True(ChannelSettingsOnDevice(1).BasicModeEnabled);
            }
        }

        /// <summary>
        /// A 2100 of the region analysis style gets the region analysis page; the dialog exports
        /// its interface pages too, and an Apply without edits keeps the device's values, also a
        /// learn timeout of 65535 that the page cannot show.
        /// </summary>
        [Fact]
        public void RegionStyleDeviceGetsTheRegionPageAndKeepsItsValuesOnApply()
        {
            // The leading space separates these options from whatever StandIn puts before them.
            using (ConnectEthernet(" --model 2100 --analysis region"))
            {
                CfmDeviceModel model = Channel(1).CfmModel;
                // The clone is changed and written, not the object that ReadDeviceSettings
                // returned.
                IDeviceSettings device = model.ReadDeviceSettings().Clone();
                device.LearnTimeout = 65535;
                Assert.True(model.Write(device));
                Dictionary<string, Control> pages;
                SettingsForm form = OpenConfig(out pages);
                Assert.Contains("RegionAnalysisControl", pages.Keys);
                Assert.DoesNotContain("SignatureAnalysisControl", pages.Keys);
                Assert.Contains(Ui.ExportCsv(form), line => line.Contains(Program.RM.GetString("IO_OS_ExtraFunction")));
                // The only edit; everything else on the pages, including a learn timeout of 65535,
                // must survive the Apply.
                Ui.Run(() => Ui.Find<NumericUpDown>(pages["RegionAnalysisControl"], "_numHCutoff1").Value = 12);
                Apply(form);
                Assert.Equal(10, ChannelSettingsOnDevice(1).PeakSampsToAvg);
                Assert.Equal(12, ChannelSettingsOnDevice(1).AreaLimitLower);
                Assert.Equal(65535u, model.ReadDeviceSettings().LearnTimeout);
            }
        }

        [Fact]
        public void ConfigurationFileSavedThenLoadedIsApplied()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run gets its own file.
            string file = Path.Combine(Path.GetTempPath(), "fv-" + Guid.NewGuid().ToString("N") + ".settings");
            using (ConnectEthernet())
            {
                Dictionary<string, Control> pages;
                SettingsForm form = OpenConfig(out pages);
                NumericUpDown high = Ui.Run(() => Ui.Find<NumericUpDown>(pages["GrossTolerancesControl"], "_numPeakHigh"));
                Ui.Run(() => high.Value = 8.5m);
                // Saving asks a question, answered Yes, then shows the file dialog and a closing
                // message, answered in that order.
                Ui.Post(() => Get<ToolStripItem>(form, "_tsSaveConfig").PerformClick());
                Ui.AnswerMessage(DialogResult.Yes);
                Ui.AnswerFileDialog(file);
                Ui.AnswerMessage();
                Ui.Run(() => Get<Button>(form, "_btnCancel").PerformClick());
                Assert.True(File.Exists(file));
                // Saving to a file leaves the device unchanged, so 85 must not be there yet.
                Assert.NotEqual(85u, ChannelSettingsOnDevice(1).TolGPeakUpper);

                form = OpenConfig(out pages);
                high = Ui.Run(() => Ui.Find<NumericUpDown>(pages["GrossTolerancesControl"], "_numPeakHigh"));
                Ui.Post(() => Get<ToolStripItem>(form, "_tsLoadConfig").PerformClick());
                Ui.AnswerMessage(DialogResult.Yes);
                Ui.AnswerFileDialog(file);
                Ui.AnswerMessage();
                // After loading, the page shows the file's 8.5 before anything is applied.
                Assert.Equal(8.5m, Ui.Run(() => high.Value));
                Apply(form);

                // Only the Apply writes the loaded value, and 8.5 becomes 85.
                Assert.Equal(85u, ChannelSettingsOnDevice(1).TolGPeakUpper);
            }
            File.Delete(file);
        }

        [Fact]
        public void ExportSettingsWritesOneCsvPerChannel()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fv-" + Guid.NewGuid().ToString("N"))).FullName;
            using (ConnectEthernet())
            {
                // Activated so that it is the active MDI child when the main form's export item
                // runs.
                Ui.Run(() => _form.Activate());
                Ui.Post(() => Get<ToolStripMenuItem>(_main, "_mExportSettings").PerformClick());
                // The single name Press.csv becomes Press(0).csv and Press(1).csv, one file per
                // channel numbered from 0.
                Ui.AnswerFileDialog(Path.Combine(dir, "Press.csv"));
                Ui.AnswerMessage();

                Assert.Equal(new[] { "Press(0).csv", "Press(1).csv" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Contains("ChannelName, " + Ui.Run(() => Program.NameOf(Channel(2))), File.ReadAllText(Path.Combine(dir, "Press(1).csv")));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ProfileBrowsedInTheProfileDialogIsLoadedOntoTheChannel()
        {
            string file = Path.Combine(Path.GetTempPath(), "Crimp" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".settings");
            using (ConnectEthernet())
            {
                IChannelSettings cs = ChannelSettingsOnDevice(1);
                cs.TolGPeakUpper = 123;
                CfmFiles.SaveSettings(file, CfmType.Cfm4000, null, cs, Channel(1).Memory.HardwareSettings, _model.Memory.DeviceSettings);
                Post("_tsProfile");
                ProfileSelectForm select = Ui.WaitForForm<ProfileSelectForm>();
                Ui.Post(Get<Button>(select, "_btnBrowseFile").PerformClick);
                Ui.AnswerFileDialog(file);
                Ui.AnswerMessage(DialogResult.Yes);

                Assert.Equal("The profile was written to the device.", Ui.AnswerMessage());
                Assert.Equal(123u, ChannelSettingsOnDevice(1).TolGPeakUpper);
                Assert.Equal(Path.GetFileNameWithoutExtension(file), Ui.Run(() => Channel(1).ProfileName));
                // Clears the profile name and the saved profile path so that later tests start
                // without this profile.
                Ui.Run(() => Channel(1).ProfileName = Channel(1).Registry.ProfilePath = "");
            }
            File.Delete(file);
        }

        private void Rename(string text)
        {
            Post("_tsName");
            NameForm name = Ui.WaitForForm<NameForm>();
            Ui.Run(() =>
            {
                // Find with true also searches nested controls, and Single throws unless exactly
                // one _txtName exists.
                name.Controls.Find("_txtName", true).Single().Text = text;
                ((Button)name.AcceptButton).PerformClick();
            });
            Ui.WaitFor(() => !name.Visible);
        }

        [Fact]
        public void RenamedChannelNamesItsTabAndAnEmptyNameGivesTheDefaultBack()
        {
            // Renaming needs admin, and this test never connects, so Connect's sign-in does not
            // happen.
            Admin();
            Func<string> tab = () => Ui.Run(() => Get<TabControl>(_form, "_tabChannels").SelectedTab.Text);
            string before = tab();

            Rename("Press 4");

            Assert.Equal("Press 4", tab());
            // A new CfmRegistry for the same Id is reloaded from its file, so the name is checked
            // as saved and not as held in memory.
            var saved = new CfmRegistry(_model.Id);
            saved.Reload();
            // ChannelSettings[0] belongs to channel 1, the tab that was renamed.
            Assert.Equal("Press 4", saved.ChannelSettings[0].Name);
            // An empty name brings back the tab text that was shown before the first rename.
            Rename("");
            Assert.Equal(before, tab());
        }

        [Fact]
        public void PopupModeShowsAMiniViewPerChannelAndExpandReturns()
        {
            using (ConnectEthernet())
            {
                Click("_tbPopupMode");

                // Each channel's control gets its own PopupForm, so two channels give two popups.
                PopupForm[] popups = Ui.Run(() => Get<List<ChannelControl>>(_form, "ChannelControls").Select(c => c.PopupForm).ToArray());
                Assert.Equal(2, popups.Length);
                Assert.All(popups, p => Assert.IsType<MiniView>(p.PopupControl));
                Assert.True(Ui.Run(() => popups.All(p => p.Visible) && Program.Settings.IsPopupModeEnabled));

                // Expanding one popup ends popup mode for the whole window: no control keeps a
                // popup, and the setting is switched off.
                Ui.Run(() => Get<Button>(popups[0].PopupControl, "_btnExpand").PerformClick());

                Assert.True(Ui.Run(() => Get<List<ChannelControl>>(_form, "ChannelControls").All(c => c.PopupForm == null)));
                Assert.False(Ui.Run(() => Program.Settings.IsPopupModeEnabled));
            }
        }

        [Fact]
        public void ZoomShowsTheCurvesAndGivesThemBack()
        {
            CurveImage curve = Channel(1).CurveImage;
            // Kept so that the wait below can prove the curve returned to the same parent it left.
            Control home = Ui.Run(() => curve.Parent);
            Post("_tsZoom");
            ZoomForm zoom = Ui.WaitForForm<ZoomForm>();

            Assert.Same(zoom, Ui.Run(() => curve.FindForm()));
            // Closing the zoom form has to hand the curve image back to its place in the window.
            Ui.Run(zoom.Close);

            Ui.WaitFor(() => curve.Parent == home);
        }

        /// <summary>
        /// The program runs once per test process without the overlap switch, which only keeps
        /// the Overlap button; the button's handler is run as a click on it would.
        /// </summary>
        [Fact]
        public void OverlapModeDrawsTheRunCurvesOfTheChannel()
        {
            using (ConnectEthernet())
            {
                Learn("_tsLearn", 1);
                // Invokes the private OnOverlapMode handler with a null sender and
                // EventArgs.Empty, as the button's click would.
                Ui.Run(() => _form.GetType().GetMethod("OnOverlapMode", Members).Invoke(_form, new object[] { null, EventArgs.Empty }));
                OverlapModeForm overlap = Ui.WaitForForm<OverlapModeForm>();
                // Added so that Dispose closes the overlap view even when the wait below fails.
                _opened.Add(overlap);

                // _runs must collect at least two run curves before the view is counted as drawing
                // them.
                Ui.WaitFor(() => Get<List<ushort[]>>(overlap, "_runs").Count >= 2);
            }
        }

        [Fact]
        public void HiddenToolsOpenAfterTheSecretCheck()
        {
            using (ConnectEthernet())
            {
                ToolStrip status = Ui.Run(() => Item("_tsComm").Owner);
                MethodInfo doubleClick = typeof(Control).GetMethod("OnDoubleClick", Members);
                // Two double-clicks on the status strip leave it without a context menu; the third
                // one, posted below, asks for a sign-in.
                for (int i = 0; i < 2; i++)
                    Ui.Run(() => doubleClick.Invoke(status, new object[] { EventArgs.Empty }));
                Assert.Null(Ui.Run(() => status.ContextMenuStrip));
                Ui.Post(() => doubleClick.Invoke(status, new object[] { EventArgs.Empty }));
                SignIn(CfmUser.AdminUsername, AdminPassword);
                Ui.WaitFor(() => status.ContextMenuStrip != null);

                // Every hidden tool is clicked in turn, which opens both the data tracker and the
                // reader form.
                foreach (ToolStripItem tool in Ui.Run(() => status.ContextMenuStrip.Items.Cast<ToolStripItem>().ToArray()))
                    Ui.Run(tool.PerformClick);
                DataTracker tracker = null;
                // The tracker is found by searching all open forms' controls, since it is not
                // reachable from the device window's own fields.
                Ui.WaitFor(() => (tracker = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<DataTracker>()).FirstOrDefault()) != null);
                Form reader = Ui.Run(() => Application.OpenForms.Cast<Form>().First(f => f.Controls.OfType<DebugControl>().Any()));
                _opened.Add(tracker.FindForm());

                // " RX " in the tracker's log shows that it recorded received traffic from the
                // device.
                Ui.WaitFor(() => tracker.Controls.OfType<TextBox>().Single().Text.Contains(" RX "));
                Button close = Ui.Run(() => Get<Button>(reader.Controls.OfType<DebugControl>().Single(), "_btnClose"));
                // The reader's Close button is enabled only once it is ready, and clicking it must
                // dispose the form.
                Ui.WaitFor(() => close.Enabled);
                Ui.Run(close.PerformClick);
                Ui.WaitFor(() => reader.IsDisposed);
            }
        }

        [Fact]
        public void SecretCheckPassesOnlyForAUserWithEveryPrivilege()
        {
            // PassSecretCheck blocks in a sign-in dialog, so each call is posted and its result is
            // queued here.
            var results = new BlockingCollection<bool>();
            Ui.Post(() => results.Add(Program.PassSecretCheck()));
            SignIn(CfmUser.DefaultUsername, "");
            Ui.Post(() => results.Add(Program.PassSecretCheck()));
            SignIn(CfmUser.AdminUsername, AdminPassword);

            // Take(2) blocks until both results arrive. The default user fails and admin passes,
            // in that order.
            Assert.Equal(new[] { false, true }, results.GetConsumingEnumerable().Take(2));
        }

        /// <summary>The region items follow the device's region analysis, so a device with the horizontal region on is connected first, then closed.</summary>
        [Fact]
        public void RegionAcceptedWithoutAConnectionSaysSoOnce()
        {
            using (ConnectEthernet())
            {
                // Connects only to switch on the horizontal region, then closes, so the item stays
                // enabled without a connection.
                Configure("SignatureAnalysisControl", page => Ui.Find<CheckBox>(page, "_chkHRegion").Checked = true);
                Ui.WaitFor(() => Item("_tsRegionsH").Enabled);
                Click("_tsCommClose");
                Ui.WaitFor(() => !_model.Connected && _model.ChannelCount == 1);
            }
            Click("_tsRegionsH");
            CurveImage curve = Channel(1).CurveImage;
            // Posted, because Accept without a connection shows a message box.
            Ui.Post(() => curve.Controls.OfType<Button>().First().PerformClick());

            Assert.Equal("The device is not connected.", Ui.AnswerMessage());
            // Waits long enough for a second message to appear, so the check below can show that
            // only one was shown.
            Thread.Sleep(500);
            Assert.False(Ui.Run(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")));
            // The refused Accept still hides the horizontal region on the curve.
            Assert.False(Ui.Run(() => curve.ShowHR));
        }
    }
}
