/*
 * Builds the auto-tolerance report dialog for one or two channels. The constructor reads each
 * channel's sampled peak and region extremes, widens them into tolerances, and fills the labels
 * for the selected tab. From there the user can write those tolerances into a profile or settings
 * file, copy the log file, or start an external analysis tool with every value passed as
 * command-line arguments. The tolerance list and log path are static so the static launch and
 * payload methods can read them, and the most recently constructed form sets them. Every way of
 * closing clears the channels' collected samples.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Talrenix.Cfm.Calibration;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;



namespace ForceView.Forms
{
    /// <summary>
    /// Reports how it closed through DialogResult: OK, Retry after a restart request, or Cancel for
    /// any other close.
    /// </summary>
    public class ATCReportForm : Form
    {
        #region Private Member Variables
        /// <summary>
        /// Device settings taken from the model, or the default when the model has none. Only the
        /// .settings save branch uses them.
        /// </summary>
        private IDeviceSettings _ds;
        /// <summary>
        /// One entry per model channel. The save handler writes tolerances into the entry for the
        /// current tab just before saving it.
        /// </summary>
        private IChannelSettings[] _cs;
        /// <summary>
        /// Hardware settings per model channel, indexed like _cs. Only .settings saves pass them
        /// on.
        /// </summary>
        private HardwareSettings[] _hs;
        /// <summary>
        /// Backing field for LogPath. Save Log As checks that this file exists and then copies it.
        /// </summary>
        private string _atcLogPath;
        /// <summary>
        /// Taken from the model, but forced to Area in basic mode. Translate uses it to choose the
        /// region row captions.
        /// </summary>
        private AnalysisStyle _analysis;
        /// <summary>
        /// Model of the first channel control. It supplies the channel list, the settings memory
        /// and the device type for saving.
        /// </summary>
        private CfmDeviceModel _model;
        /// <summary>
        /// Static, so it is shared by every instance of the form. The static payload builder reads
        /// the list left by the most recently constructed form. Entry i matches _channelCtrls[i]
        /// and tab i.
        /// </summary>
        private static List<AutoTolerance> _channelTols = new List<AutoTolerance>();
        /// <summary>
        /// Static copy of LogPath. It is the first argument in the payload.
        /// </summary>
        private static string _logPath;
        /// <summary>
        /// Read from the first channel's settings. When true, the peak and V-region rows are
        /// hidden.
        /// </summary>
        private bool _isBasicMode;
        /// <summary>
        /// The single widening factor used by ATC_Tol, ATC_TolPeakHi and ATC_TolPeakLo.
        /// </summary>
        private const float _tolrnce = 1.2f;

        //LogAnalysisTool Process References
        private static string _analysisFilePath = Path.Combine(Application.StartupPath, "LogAnalysis", "LogAnalysisTool.exe");
        /// <summary>
        /// The last argument string that was built. The Exited handler and the locate dialog reuse
        /// it instead of rebuilding it.
        /// </summary>
        private static string _analysisPayload = null;
        /// <summary>
        /// Instances of the tool found by name at the last launch attempt. Only element 0 is acted
        /// on.
        /// </summary>
        private static Process[] _processes;

        /// <summary>
        /// One channel's sampled values and the tolerances derived from them. Region fields hold
        /// the read value divided by ten, and every Tol field holds a result of the ATC_ methods.
        /// </summary>
        public class AutoTolerance
        {
            /// <summary>
            /// No initialisation, so every property starts at zero until UpdateTolValues fills it.
            /// </summary>
            public AutoTolerance()
            {

            }

            /// <summary>
            /// Peak extremes stay integers as read from the channel. They are widened to float only
            /// when passed to the tolerance methods.
            /// </summary>
            public int PeakMax { get; set; }
            public int PeakMin { get; set; }
            public float RegionHMax { get; set; }
            public float RegionHMin { get; set; }
            public float RegionVMax { get; set; }
            public float RegionVMin { get; set; }
            /// <summary>
            /// Divisor for both peak tolerance percentages. When it is zero, both tolerances come
            /// out as 0.
            /// </summary>
            public float PeakMean { get; set; }
            public float PeakTolU { get; set; }
            public float PeakTolL { get; set; }
            public float RegionHTolU { get; set; }
            public float RegionHTolL { get; set; }
            public float RegionVTolU { get; set; }
            public float RegionVTolL { get; set; }
        }
        #endregion

        /// <summary>
        /// Raises any positive fraction to the next half step: 4.3 becomes 4.5, 4.7 becomes 5.0,
        /// and 4.5 or 4.0 stay as they are. Negative inputs come back unchanged because their
        /// fraction is negative.
        /// </summary>
        private float RoundToHalfPlus(float value)
        {
            // The cast truncates toward zero. Example: 4.3 gives a fraction near 0.3, and -4.3
            // gives a negative fraction that matches neither branch.
            float tmp = value - (int)value;

            // Any positive fraction below one half is raised, however small. A float that lands
            // slightly above a whole number therefore becomes that number plus 0.5.
            if (tmp > 0 && tmp < 0.5f)
                tmp = 0.5f;
            else if (tmp > 0.5f)
                tmp = 1f;

            // Adds the adjusted fraction back to the whole part. A fraction set to 1 carries into
            // the next whole number: 4.7 becomes 4 + 1 = 5.
            value = (int)value + tmp;
            return value;
        }

        /// <summary>
        /// Doubles the value, rounds it to a whole number in decimal, then halves it. Math.Round on
        /// decimal uses round-half-to-even by default. Example: 4.3 gives 8.6, then 9, then 4.5.
        /// 4.25 gives 8.5, then 8 by the even rule, then 4.0.
        /// </summary>
        private float RoundToHalf(float value)
        {
            decimal tmp = (decimal)value * 2;
            tmp = (decimal)Math.Round(tmp, 0) / 2;
            return (float)tmp;
        }

        /// <summary>
        /// The floor of 2 is applied before rounding up. Example: 1.0 becomes 1.2, then 2.0. 4.3
        /// becomes 5.16, then 5.5.
        /// </summary>
        public float ATC_Tol(float value)
        {
            float ret = value * _tolrnce;//ATC tolerance = value plus 20%
            // Because of this floor, a region value of zero still gets a tolerance of 2.
            if (ret < 2)//set to value is 2 if tolerance < 2
                ret = 2;

            return RoundToHalfPlus(ret);
        }

        /// <summary>
        /// Upper peak tolerance as a percentage of the sampled mean, widened by 20% and floored at
        /// 2. Example: max 104, mean 100 gives 4%, then 4.8, rounded up to 5.0. A zero mean returns
        /// 0 to avoid dividing by zero.
        /// </summary>
        public float ATC_TolPeakHi(float valMax, float valTarget)
        {
            float ret = 0f;
            if (valTarget != 0)
            {
                // Percentage above the mean. When the maximum is below the mean, the result is
                // negative, and the floor below turns it into 2.
                ret = (valMax - valTarget) * 100 / valTarget;
                ret = ret * _tolrnce;//ATC tolerance = value plus 20%
                if (ret < 2)//set to value is 2 if tolerance < 2
                    ret = 2;

                ret = RoundToHalfPlus(ret);
            }
            return ret;
        }

        /// <summary>
        /// Mirror of the upper case, using how far the minimum falls below the mean. Example: min
        /// 97, mean 100 gives 3%, then 3.6, rounded up to 4.0. A zero mean returns 0.
        /// </summary>
        public float ATC_TolPeakLo(float valMin, float valTarget)
        {
            float ret = 0f;
            if (valTarget != 0)
            {
                // Percentage below the mean. A minimum above the mean gives a negative result,
                // which is then floored to 2 like the upper case.
                ret = (valTarget - valMin) * 100 / valTarget;
                ret = ret * _tolrnce;//ATC tolerance = value plus 20%
                if (ret < 2)//set to value is 2 if tolerance < 2
                    ret = 2;

                ret = RoundToHalfPlus(ret);
            }
            return ret;
        }

        /// <summary>
        /// Index i matches tab i and _channelTols[i]. The constructor replaces this list with the
        /// caller's own list object, not a copy.
        /// </summary>
        private List<ChannelControl> _channelCtrls = new List<ChannelControl>();
        /// <summary>
        /// Updated only when SelectedIndexChanged fires. The save handler reads it to pick the
        /// channel.
        /// </summary>
        private int _prevTabIndex = -1;

        public ATCReportForm(List<ChannelControl> channelCtrls)
        {
            // Must run first, because the following steps set tab tags and label visibility on
            // controls that it creates.
            InitializeComponent();
            // The same list is used later by the reset, the display and the tolerance rebuild.
            _channelCtrls = channelCtrls;

            // The first channel decides the analysis style and basic mode for the whole dialog, so
            // the list must contain at least one control. Basic mode always shows Area analysis.
            _model = channelCtrls[0].CfmChannel.CfmModel;
            this._analysis = this._model.AnalysisStyle;
            this._isBasicMode = channelCtrls[0].CfmChannel.Memory.ChannelSettings.BasicModeEnabled;

            if (_isBasicMode)
            {
                this._analysis = AnalysisStyle.Area;
                this.HideAdvancedControls();
            }

            // Tags are set before page 1 can be disposed, because TabPages[1] no longer exists
            // afterwards. Removing the second page keeps tab indices within the range of
            // _channelCtrls.
            this._tabChannels.TabPages[0].Tag = "1";
            this._tabChannels.TabPages[1].Tag = "2";

            if (this._channelCtrls.Count < 2)
                this._tabChannels.TabPages[1].Dispose();

            // Tolerances are computed before the first display. DisplayTols does nothing while the
            // list is empty.
            UpdateTolValues();
            // Shows channel 0 first, which matches the tab selected in Load.
            DisplayTols(0);
            // Runs only here, so saves start from the settings as they stood when the dialog
            // opened, plus the tolerances written at save time.
            UpdateSettingsParameters();

            // The configured path replaces the static default for every later instance too.
            if (!string.IsNullOrEmpty(Program.Settings.LogAnalysisAppPath))
            {
                _analysisFilePath = Program.Settings.LogAnalysisAppPath;
            }
        }

        /// <summary>
        /// Hides the peak and V-region rows in both group boxes. Only the H-region rows remain, and
        /// Translate captions them as the single tolerance row.
        /// </summary>
        private void HideAdvancedControls()
        {
            //Interface
            this._lblPeak.Visible = false;
            this._lblPeakMin.Visible = false;
            this._lblPeakMax.Visible = false;
            this._lblUnitMin.Visible = false;
            this._lblUnitMax.Visible = false;
            this._lblPeak2.Visible = false;
            this._lblPeakTolL.Visible = false;
            this._lblPeakTolU.Visible = false;
            this._lblLoTolPeakPercent.Visible = false;
            this._lblUpTolPeakPercent.Visible = false;
            this._lblVRegion.Visible = false;
            this._lblVRLower.Visible = false;
            this._lblVRUpper.Visible = false;
            this._lblMinVPercent.Visible = false;
            this._lblMaxVPercent.Visible = false;
            this._lblVRegion2.Visible = false;
            this._lblVRegTolL.Visible = false;
            this._lblVRegTolU.Visible = false;
            this._lblLoTolVPercent.Visible = false;
            this._lblUpTolVPercent.Visible = false;
        }

        /// <summary>
        /// Called only from the constructor, so the numbers stay as they were when the dialog
        /// opened, even if sampling continues.
        /// </summary>
        private void UpdateTolValues()
        {
            // Rebuilt from scratch, so the entry count always equals the number of channel
            // controls.
            _channelTols.Clear();
            foreach (ChannelControl channel in _channelCtrls)
            {
                AutoTolerance atc = new AutoTolerance();

                atc.PeakMax = channel.CfmChannel.MaxPeakValue;
                atc.PeakMin = channel.CfmChannel.MinPeakValue;
                atc.PeakMean = channel.CfmChannel.MeanPeakValue;
                // Example: max 104, min 97, mean 100 give an upper tolerance of 5.0 and a lower
                // tolerance of 4.0.
                atc.PeakTolU = ATC_TolPeakHi(atc.PeakMax, atc.PeakMean);
                atc.PeakTolL = ATC_TolPeakLo(atc.PeakMin, atc.PeakMean);

                // Region values arrive in tenths. Example: 123 is shown as 12.3.
                atc.RegionHMax = (float)channel.CfmChannel.MaxHRValue / 10;
                atc.RegionHMin = (float)channel.CfmChannel.MinHRValue / 10;
                // Example: a raw H maximum of 35 becomes 3.5, then 4.2 after widening, then 4.5.
                atc.RegionHTolU = ATC_Tol(atc.RegionHMax);
                // The lower tolerance comes from the minimum region value alone, not from its
                // distance to a mean.
                atc.RegionHTolL = ATC_Tol(atc.RegionHMin);

                atc.RegionVMax = (float)channel.CfmChannel.MaxVRValue / 10;
                atc.RegionVMin = (float)channel.CfmChannel.MinVRValue / 10;
                atc.RegionVTolU = ATC_Tol(atc.RegionVMax);
                atc.RegionVTolL = ATC_Tol(atc.RegionVMin);
                // Entries are added in control order, which keeps them aligned with the tabs.
                _channelTols.Add(atc);
            }
        }

        /// <summary>
        /// Clears the collected samples and the displayed sample count for every channel.
        /// </summary>
        private void ResetATCTol()
        {
            foreach (ChannelControl channel in _channelCtrls)
            {
                channel.CfmChannel.ATC_Reset();
                channel.ATCSampleCount = 0;
                channel.ResetModeATC();
            }
        }
        #region Events
        private void ATCReportForm_Load(object sender, EventArgs e)
        {
            Translate(Program.RM, ResourceManager.CultureInfo);
            // Selects the Channel 1 tab, the same channel the constructor displayed.
            this._tabChannels.SelectedIndex = 0;
        }

        private void ATCReportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // OK and Retry have already reset sampling before calling Close. Any other close, such
            // as the title bar button, resets here and reports Cancel.
            if (DialogResult != DialogResult.OK &&
                DialogResult != DialogResult.Retry)
            {
                this.ResetATCTol();
                DialogResult = DialogResult.Cancel;
            }
        }

        private void _cmdOK_Click(object sender, EventArgs e)
        {
            // Sampling is cleared even on OK. The reset happens before DialogResult is set, so
            // FormClosing does not reset a second time.
            this.ResetATCTol();
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void _cmdRestart_Click(object sender, EventArgs e)
        {
            this.ResetATCTol();
            // The parent is told to start a new calculation before the Retry result closes this
            // dialog.
            Program.MdiParent.OnAutoTolCalc(null, null);
            DialogResult = DialogResult.Retry;
            // Close raises FormClosing, which sees Retry and does not reset again.
            this.Close();
        }

        /// <summary>
        /// chanIndex must be valid for both _channelCtrls and _channelTols. The constructor removes
        /// the second tab when there is only one control.
        /// </summary>
        private void DisplayTols(int chanIndex)
        {
            if (_channelTols.Count > 0)
            {
                // The sample count comes from the channel control itself, not from the stored
                // tolerance entry.
                _lblSamples.Text = Program.RM.GetString("ATC_SampleCount") + " = " + this._channelCtrls[chanIndex].ATCSampleCount.ToString();

                // Peak extremes are whole numbers, so the "0" format only drops the decimal part
                // without rounding anything.
                _lblPeakMax.Text = ((float)_channelTols[chanIndex].PeakMax).ToString("0");
                _lblPeakMin.Text = ((float)_channelTols[chanIndex].PeakMin).ToString("0");
                // Peak tolerances are percentages, shown with one decimal place.
                _lblPeakTolU.Text = ((float)_channelTols[chanIndex].PeakTolU).ToString("0.0");
                _lblPeakTolL.Text = ((float)_channelTols[chanIndex].PeakTolL).ToString("0.0");

                // One decimal place matches the tenths the region values were read in. Example:
                // 12.3 stays 12.3.
                _lblHRUpper.Text = ((float)_channelTols[chanIndex].RegionHMax).ToString("0.0");
                _lblHRLower.Text = ((float)_channelTols[chanIndex].RegionHMin).ToString("0.0");
                _lblVRUpper.Text = ((float)_channelTols[chanIndex].RegionVMax).ToString("0.0");
                _lblVRLower.Text = ((float)_channelTols[chanIndex].RegionVMin).ToString("0.0");

                _lblHRegTolU.Text = ((float)_channelTols[chanIndex].RegionHTolU).ToString("0.0");
                _lblHRegTolL.Text = ((float)_channelTols[chanIndex].RegionHTolL).ToString("0.0");
                _lblVRegTolU.Text = ((float)_channelTols[chanIndex].RegionVTolU).ToString("0.0");
                _lblVRegTolL.Text = ((float)_channelTols[chanIndex].RegionVTolL).ToString("0.0");
            }
        }

        private void _tabChannels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any sender that is not a TabControl is ignored.
            TabControl tc = (sender as TabControl);
            if (tc != null)
            {
                int index = tc.SelectedIndex;
                DisplayTols(index);
                // Remembered so that Save writes the channel the user is looking at.
                this._prevTabIndex = index;
            }
        }
        #endregion

        #region Translation
        /// <summary>
        /// Some lookups pass the culture and others rely on the resource manager's own culture.
        /// </summary>
        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            // Queued rather than run inline, so the text updates after Load returns. The copies to
            // the *2 labels must stay after the branches that set the source labels.
            this.BeginInvoke(new MethodInvoker(delegate
            {
                Text = resources.GetString("ATC_AutoToleranceCalculation");
                _lblTitle.Text = resources.GetString("ATC_BatchFileSummary");

                _lblMaxVal.Text = resources.GetString("ATC_UpperMaximumValue");
                _lblMinVal.Text = resources.GetString("ATC_LowerMaximumValue");
                // ToUpper uses the current culture's casing rules.
                _lblPeak.Text = resources.GetString("set_GT_Peak", culture).ToUpper();

                _tabChan1.Text = resources.GetString("IO_AssignedChannel1", culture);
                _tabChan2.Text = resources.GetString("IO_AssignedChannel2", culture);

                if (this._analysis == AnalysisStyle.Area)
                {
                    // Basic mode hides the V-region labels, so only the H label is given text, and
                    // it becomes the single tolerance row.
                    if(!_isBasicMode)
                    {
                    this._lblHRegion.Text = resources.GetString("set_GT_HR").ToUpper();
                    this._lblVRegion.Text = resources.GetString("set_GT_VR").ToUpper();
                    }
                    else
                    {
                       this._lblHRegion.Text = resources.GetString("ATC_Tolerance").ToUpper(); 
                    }
                }
                else
                {
                    // For non-Area styles, the H row shows the second region name and the V row
                    // shows the first.
                    this._lblHRegion.Text = resources.GetString("set_GT_Region2").ToUpper();
                    this._lblVRegion.Text = resources.GetString("set_GT_Region1").ToUpper();
                }
                

                // Copies the captions to the tolerance group, so both groups label their rows the
                // same way.
                _lblPeak2.Text = _lblPeak.Text;
                _lblHRegion2.Text = _lblHRegion.Text;
                _lblVRegion2.Text = _lblVRegion.Text;
            }));
        }
        #endregion


        /// <summary>
        /// Launch the LogAnalysisTool app, which is usually within the LogAnalysis folder of the startup directory
        /// Includes a payload of arguments built from the log path and the calculated tolerances
        /// </summary>
        private static void StartAnalogAnalysisApp()
        {
            // Read before the try block so the catch can use the same caption.
            string messageCaption = Program.RM.GetString("ATC_LaunchLogAnalysisTool");
            try
            {
                // The payload is built before the existence check so that LocateLogAnalysisApp and
                // OnProcessExited can both reuse the stored value.
                _analysisPayload = PackageDataPayload();

                if (File.Exists(_analysisFilePath))
                {
                    // Matches by process name only, so an instance started from any folder counts.
                    _processes = Process.GetProcessesByName("LogAnalysisTool");

                    Directory.SetCurrentDirectory(Application.StartupPath); //Need to set directory for pdf lib to dll bind correctly

                    // With no instance running, the tool starts directly. With exactly one, that
                    // instance is asked to close, and OnProcessExited relaunches it with the new
                    // payload. With more than one, nothing is launched.
                    if (_processes.Length == 0)
                    {
                        Process p = Process.Start(_analysisFilePath, _analysisPayload);
                    }
                    else if (_processes.Length == 1)
                    {
                        // Exited is raised only when EnableRaisingEvents is true.
                        _processes[0].EnableRaisingEvents = true;
                        // Removing the handler before adding it keeps repeated clicks from
                        // subscribing twice, which would start two copies on exit.
                        _processes[0].Exited -= OnProcessExited;
                        _processes[0].Exited += OnProcessExited;

                        // This only asks the main window to close. If the tool has no main window
                        // or declines to close, Exited never fires and nothing is relaunched.
                        _processes[0].CloseMainWindow();
                    }

                }
                else
                {
                    //The tool was not found at the expected path, ask the user to locate it
                    string message = Program.RM.GetString("msg_AnalysisToolNotFound");
                    // OK opens a file picker. Cancel ends the launch attempt with nothing started.
                    DialogResult launchMode = MessageBox.Show(message, messageCaption, MessageBoxButtons.OKCancel,
                                                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    if (launchMode == DialogResult.OK)
                    {
                        LocateLogAnalysisApp();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from building the payload, starting the tool or picking it are all shown
                // here instead of being thrown.
                MessageBox.Show(ex.Message, messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// The designer creates this button hidden, so this handler runs only once the button is
        /// made visible.
        /// </summary>
        private void _cmdAdvanced_Click(object sender, EventArgs e)
        {
            StartAnalogAnalysisApp();
        }

        /// <summary>
        /// Process.Exited is raised on a thread-pool thread here, since no SynchronizingObject is
        /// set. Only the static path and payload are touched, and no controls.
        /// </summary>
        private static void OnProcessExited(object sender, EventArgs e)
        {
            // The sender is the instance that was asked to close.
            Process p = sender as Process;
            if (p != null)
            {
                // Uses the path and payload stored when the instance exits. A later launch before
                // that moment changes what gets started.
                Process.Start(_analysisFilePath, _analysisPayload);
                // Releases the old instance's Process object, which is the one held in
                // _processes[0].
                p.Dispose();
            }
        }

        /// <summary>
        /// The receiving tool reads arguments by position. The quoted log path comes first so that
        /// spaces survive, then 13 values per channel in this fixed order: peak max, mean, min,
        /// upper and lower peak tolerance, H max and min, V max and min, then H upper and lower and
        /// V upper and lower tolerances. Floats are formatted with the current culture.
        /// </summary>
        private static string PackageDataPayload()
        {
            // Example with one channel and a log named "x y.fvdb": "x y.fvdb" 104 100 97 5 4
            // followed by eight region values, giving 14 arguments. Two channels give 27.
            StringBuilder payload = new StringBuilder();
            payload.Append("\"");
            payload.Append(_logPath);
            payload.Append("\"");
            // One group per entry. The entries come from the form that most recently ran
            // UpdateTolValues.
            foreach (AutoTolerance atc in _channelTols)
            {
                payload.Append(" ");
                // Whole numbers print with no decimal point. Floats such as 4.5 print with the
                // current culture's decimal separator.
                payload.Append(atc.PeakMax.ToString());
                payload.Append(" ");
                payload.Append(atc.PeakMean.ToString());
                payload.Append(" ");
                payload.Append(atc.PeakMin.ToString());
                payload.Append(" ");
                payload.Append(atc.PeakTolU.ToString());
                payload.Append(" ");
                payload.Append(atc.PeakTolL.ToString());

                payload.Append(" ");
                payload.Append(atc.RegionHMax.ToString());
                payload.Append(" ");
                payload.Append(atc.RegionHMin.ToString());
                payload.Append(" ");
                payload.Append(atc.RegionVMax.ToString());
                payload.Append(" ");
                payload.Append(atc.RegionVMin.ToString());

                payload.Append(" ");
                payload.Append(atc.RegionHTolU.ToString());
                payload.Append(" ");
                payload.Append(atc.RegionHTolL.ToString());
                payload.Append(" ");
                payload.Append(atc.RegionVTolU.ToString());
                payload.Append(" ");
                payload.Append(atc.RegionVTolL.ToString());
            }
            return  payload.ToString();
        }

        /// <summary>
        /// The file picker starts in the application folder, allows only one choice, and lists .exe
        /// files.
        /// </summary>
        private static void LocateLogAnalysisApp()
        {
            //We were unable to locate the LogAnalysisTool. ask the user to find the location and resave setting
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = Program.RM.GetString("ATC_LocateAnalysisTool");
                dialog.Filter = "Executable Files|*.exe";
                dialog.InitialDirectory = Application.StartupPath;
                dialog.Multiselect = false;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The static path changes at once, so later launches in this session use it
                    // even if the start below throws.
                    _analysisFilePath = dialog.FileName;
                    Process p = Process.Start(_analysisFilePath, _analysisPayload);
                    // The path is saved to settings only after Process.Start returns. If the start
                    // throws, the setting keeps its old value, and the error surfaces in the
                    // caller's catch.
                    Program.Settings.LogAnalysisAppPath = _analysisFilePath;
                }
            }
        }

        /// <summary>
        /// Builds the settings objects the save handler writes to. The arrays follow the model's
        /// channel count, which can differ from the number of channel controls.
        /// </summary>
        private void UpdateSettingsParameters()
        {
            // Missing device, channel or hardware settings fall back to defaults, so the save
            // paths never receive null.
            if (this._model.Memory.DeviceSettings != null)
                this._ds = this._model.Memory.DeviceSettings.Clone();
            else
                this._ds = DeviceSettings.Default;

            // _cs.Length is also the limit the save handler uses to clamp the tab index.
            this._cs = new IChannelSettings[_model.Channels.Count];
            this._hs = new HardwareSettings[_model.Channels.Count];
            for (int i = 0; i < _model.Channels.Count; i++)
            {
                CfmChannel channel = _model.Channels[i];

                if (channel.Memory.ChannelSettings != null)
                    this._cs[i] = channel.Memory.ChannelSettings.Clone();
                else
                    this._cs[i] = ChannelSettings.Default;

                if (channel.Memory.HardwareSettings != null)
                    this._hs[i] = channel.Memory.HardwareSettings.Clone();
                else
                    this._hs[i] = HardwareSettings.Default;
            }
        }

        private void _cmdSave_Click(object sender, EventArgs e)
        {
            // Offers profile and settings types. The branch below decides the save format from the
            // chosen name.
            Program.SaveFileDialog.Filter = "Profile File|*.profile|CFM Settings File|*.settings";
            // Clears any name left over from earlier use of the shared dialog.
            Program.SaveFileDialog.FileName = string.Empty;
            Program.SaveFileDialog.InitialDirectory = Program.Settings.ProfileFolder;
            if (Program.SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // _prevTabIndex stays -1 until the user switches tabs, so it is clamped to channel
                // 0. Only the channel currently shown is written.
                int chanIndex = this._prevTabIndex;
                if (chanIndex < 0 || chanIndex >= this._cs.Length) chanIndex = 0;
                // Stored settings hold tenths in unsigned integers. Example: 5.5% is stored as 55.
                this._cs[chanIndex].TolGPeakUpper = (uint)(_channelTols[chanIndex].PeakTolU * 10);
                this._cs[chanIndex].TolGPeakLower = (uint)(_channelTols[chanIndex].PeakTolL * 10);
                // The Area fields take the H-region tolerances, and the AFact fields take the
                // V-region tolerances.
                this._cs[chanIndex].TolGAreaUpper = (uint)(_channelTols[chanIndex].RegionHTolU * 10);
                this._cs[chanIndex].TolGAreaLower = (uint)(_channelTols[chanIndex].RegionHTolL * 10);
                this._cs[chanIndex].TolGAFactUpper = (uint)(_channelTols[chanIndex].RegionVTolU * 10);
                this._cs[chanIndex].TolGAFactLower = (uint)(_channelTols[chanIndex].RegionVTolL * 10);

                // A .settings file also carries the learn curve, hardware and device settings,
                // plus I/O settings on SRS01. A profile stores only the channel settings, after
                // the user is warned that it is incomplete.
                if (Program.SaveFileDialog.FileName.Contains(".settings"))
                {
                    // The learn curve comes from the model channel at the same index as the saved
                    // settings.
                    ICurveResponse learnCurve = this._model.Channels[chanIndex].Memory.LearnCurve;

                    if (this._model.CfmType == CfmType.SRS01)
                    {
                        InputSettingsResponse[] inputSettings = this._model.Memory.InputSettings;
                        OutputSettingsResponse[] outputSettings = this._model.Memory.OutputSettings;
                        CfmFiles.SaveSettings(Program.SaveFileDialog.FileName, this._model.CfmType, learnCurve, this._cs[chanIndex], this._hs[chanIndex], this._ds, inputSettings, outputSettings);
                    }
                    else
                    {
                        CfmFiles.SaveSettings(Program.SaveFileDialog.FileName, this._model.CfmType, learnCurve, this._cs[chanIndex], this._hs[chanIndex], this._ds);
                    }

                }
                else
                {
                    // The save goes ahead after this message without checking any response.
                    CfmMessages.ProfileFileIncomplete();
                    CfmFiles.SaveSettings(Program.SaveFileDialog.FileName, _model.CfmType, _cs[chanIndex]);
                }
                // Shown after either save branch. An exception from SaveSettings skips this
                // message and leaves the handler, since nothing here catches it.
                CfmMessages.SettingsSaved();
            }
        }

        private void _cmdSaveLogAs_Click(object sender, EventArgs e)
        {
            // The caption is shared by the dialog's error message box.
            string messageCaption = Program.RM.GetString("ATC_SaveLogAs");
            try
            {
                // When the log file does not exist, no dialog is shown and nothing is copied.
                if (File.Exists(this.LogPath))
                {
                    Program.SaveFileDialog.Filter = "ForceView Database|*.fvdb";
                    // Offers the log's own file name as the default.
                    Program.SaveFileDialog.FileName = Path.GetFileName(this.LogPath);
                    // The dialog asks before overwriting, so the overwrite flag on File.Copy only
                    // applies after the user agrees.
                    Program.SaveFileDialog.OverwritePrompt = true;
                    if (Program.SaveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The last argument lets File.Copy replace an existing file at the chosen
                        // destination.
                        File.Copy(this.LogPath, Program.SaveFileDialog.FileName, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, messageCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // In a finally block, so it runs after a copy, a cancel, a missing log or an
                // error.
                Directory.SetCurrentDirectory(Application.StartupPath);		//Need to set directory for pdf lib to dll bind correctly
            }
        }

        /// <summary>
        /// The setter mirrors the value into the static _logPath, because the payload builder is
        /// static.
        /// </summary>
        public string LogPath
        {
            // Returns the instance value. The static copy is written only through the setter.
            get { return this._atcLogPath; }
            set 
            { 
                this._atcLogPath = value;
                _logPath = this._atcLogPath;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose of the components container only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// InitializeComponent never assigns this field, so Dispose passes straight to the base
        /// class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _lblTitle;
        private System.Windows.Forms.Button _cmdOK;
        private System.Windows.Forms.Button _cmdRestart;
        /// <summary>
        /// Only the tab headers are visible, since its pages are 7 pixels tall. The values sit in
        /// panel1 below it and are rewritten on each tab change.
        /// </summary>
        private System.Windows.Forms.TabControl _tabChannels;
        private System.Windows.Forms.TabPage _tabChan1;
        /// <summary>
        /// Holds the lower and upper tolerance rows for peak, H-region and V-region.
        /// </summary>
        private System.Windows.Forms.GroupBox _grpChan1Tol;
        private System.Windows.Forms.Label _lblAtcTolL;
        private System.Windows.Forms.Label _lblAtcTolU;
        private System.Windows.Forms.Label _lblUpTolVPercent;
        private System.Windows.Forms.Label _lblUpTolHPercent;
        private System.Windows.Forms.Label _lblLoTolVPercent;
        private System.Windows.Forms.Label _lblUpTolPeakPercent;
        private System.Windows.Forms.Label _lblLoTolHPercent;
        private System.Windows.Forms.Label _lblLoTolPeakPercent;
        private System.Windows.Forms.Label _lblVRegTolL;
        private System.Windows.Forms.Label _lblHRegTolL;
        private System.Windows.Forms.Label _lblVRegTolU;
        private System.Windows.Forms.Label _lblHRegTolU;
        private System.Windows.Forms.Label _lblPeakTolL;
        private System.Windows.Forms.Label _lblPeakTolU;
        private System.Windows.Forms.Label _lblVRegion2;
        private System.Windows.Forms.Label _lblHRegion2;
        private System.Windows.Forms.Label _lblPeak2;
        /// <summary>
        /// Holds the sampled minimum and maximum rows for peak, H-region and V-region.
        /// </summary>
        private System.Windows.Forms.GroupBox _grpChannel1;
        private System.Windows.Forms.Label _lblMinVal;
        private System.Windows.Forms.Label _lblMaxVal;
        private System.Windows.Forms.Label _lblMaxVPercent;
        private System.Windows.Forms.Label _lblMaxHPercent;
        private System.Windows.Forms.Label _lblMinVPercent;
        private System.Windows.Forms.Label _lblUnitMin;
        private System.Windows.Forms.Label _lblMinHPercent;
        private System.Windows.Forms.Label _lblUnitMax;
        private System.Windows.Forms.Label _lblVRLower;
        private System.Windows.Forms.Label _lblHRLower;
        private System.Windows.Forms.Label _lblVRUpper;
        private System.Windows.Forms.Label _lblHRUpper;
        private System.Windows.Forms.Label _lblPeakMin;
        private System.Windows.Forms.Label _lblPeakMax;
        private System.Windows.Forms.Label _lblVRegion;
        private System.Windows.Forms.Label _lblHRegion;
        private System.Windows.Forms.Label _lblPeak;
        private System.Windows.Forms.TabPage _tabChan2;
        private System.Windows.Forms.Label _lblSamples;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Created hidden. Its click starts the external analysis tool.
        /// </summary>
        private System.Windows.Forms.Button _cmdAdvanced;
        private System.Windows.Forms.Button _cmdSave;
        private System.Windows.Forms.Button _cmdSaveLogAs;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ATCReportForm));
            this._lblTitle = new System.Windows.Forms.Label();
            this._cmdOK = new System.Windows.Forms.Button();
            this._cmdRestart = new System.Windows.Forms.Button();
            this._tabChannels = new System.Windows.Forms.TabControl();
            this._tabChan1 = new System.Windows.Forms.TabPage();
            this._tabChan2 = new System.Windows.Forms.TabPage();
            this._lblSamples = new System.Windows.Forms.Label();
            this._grpChan1Tol = new System.Windows.Forms.GroupBox();
            this._lblAtcTolL = new System.Windows.Forms.Label();
            this._lblAtcTolU = new System.Windows.Forms.Label();
            this._lblUpTolVPercent = new System.Windows.Forms.Label();
            this._lblUpTolHPercent = new System.Windows.Forms.Label();
            this._lblLoTolVPercent = new System.Windows.Forms.Label();
            this._lblUpTolPeakPercent = new System.Windows.Forms.Label();
            this._lblLoTolHPercent = new System.Windows.Forms.Label();
            this._lblLoTolPeakPercent = new System.Windows.Forms.Label();
            this._lblVRegTolL = new System.Windows.Forms.Label();
            this._lblHRegTolL = new System.Windows.Forms.Label();
            this._lblVRegTolU = new System.Windows.Forms.Label();
            this._lblHRegTolU = new System.Windows.Forms.Label();
            this._lblPeakTolL = new System.Windows.Forms.Label();
            this._lblPeakTolU = new System.Windows.Forms.Label();
            this._lblVRegion2 = new System.Windows.Forms.Label();
            this._lblHRegion2 = new System.Windows.Forms.Label();
            this._lblPeak2 = new System.Windows.Forms.Label();
            this._grpChannel1 = new System.Windows.Forms.GroupBox();
            this._lblMinVal = new System.Windows.Forms.Label();
            this._lblMaxVal = new System.Windows.Forms.Label();
            this._lblMaxVPercent = new System.Windows.Forms.Label();
            this._lblMaxHPercent = new System.Windows.Forms.Label();
            this._lblMinVPercent = new System.Windows.Forms.Label();
            this._lblUnitMin = new System.Windows.Forms.Label();
            this._lblMinHPercent = new System.Windows.Forms.Label();
            this._lblUnitMax = new System.Windows.Forms.Label();
            this._lblVRLower = new System.Windows.Forms.Label();
            this._lblHRLower = new System.Windows.Forms.Label();
            this._lblVRUpper = new System.Windows.Forms.Label();
            this._lblHRUpper = new System.Windows.Forms.Label();
            this._lblPeakMin = new System.Windows.Forms.Label();
            this._lblPeakMax = new System.Windows.Forms.Label();
            this._lblVRegion = new System.Windows.Forms.Label();
            this._lblHRegion = new System.Windows.Forms.Label();
            this._lblPeak = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this._cmdAdvanced = new System.Windows.Forms.Button();
            this._cmdSave = new System.Windows.Forms.Button();
            this._cmdSaveLogAs = new System.Windows.Forms.Button();
            this._tabChannels.SuspendLayout();
            this._grpChan1Tol.SuspendLayout();
            this._grpChannel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblTitle
            // 
            this._lblTitle.AutoSize = true;
            this._lblTitle.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTitle.Location = new System.Drawing.Point(26, 31);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(204, 18);
            this._lblTitle.TabIndex = 4;
            this._lblTitle.Text = "ATC Batch File Summary Report";
            // 
            // _cmdOK
            // 
            this._cmdOK.Location = new System.Drawing.Point(543, 70);
            this._cmdOK.Name = "_cmdOK";
            this._cmdOK.Size = new System.Drawing.Size(112, 38);
            this._cmdOK.TabIndex = 5;
            this._cmdOK.Text = "OK";
            this._cmdOK.UseVisualStyleBackColor = true;
            this._cmdOK.Click += new System.EventHandler(this._cmdOK_Click);
            // 
            // _cmdRestart
            // 
            this._cmdRestart.Location = new System.Drawing.Point(543, 114);
            this._cmdRestart.Name = "_cmdRestart";
            this._cmdRestart.Size = new System.Drawing.Size(112, 68);
            this._cmdRestart.TabIndex = 8;
            this._cmdRestart.Text = "Restart ATC Log...";
            this._cmdRestart.UseVisualStyleBackColor = true;
            this._cmdRestart.Click += new System.EventHandler(this._cmdRestart_Click);
            // 
            // _tabChannels
            // 
            this._tabChannels.Controls.Add(this._tabChan1);
            this._tabChannels.Controls.Add(this._tabChan2);
            this._tabChannels.Location = new System.Drawing.Point(29, 75);
            this._tabChannels.Name = "_tabChannels";
            this._tabChannels.SelectedIndex = 0;
            this._tabChannels.Size = new System.Drawing.Size(479, 38);
            this._tabChannels.TabIndex = 12;
            this._tabChannels.SelectedIndexChanged += new System.EventHandler(this._tabChannels_SelectedIndexChanged);
            // 
            // _tabChan1
            // 
            this._tabChan1.BackColor = System.Drawing.Color.SteelBlue;
            this._tabChan1.Location = new System.Drawing.Point(4, 27);
            this._tabChan1.Name = "_tabChan1";
            this._tabChan1.Size = new System.Drawing.Size(471, 7);
            this._tabChan1.TabIndex = 0;
            this._tabChan1.Text = "Channel 1";
            // 
            // _tabChan2
            // 
            this._tabChan2.BackColor = System.Drawing.Color.SteelBlue;
            this._tabChan2.Location = new System.Drawing.Point(4, 27);
            this._tabChan2.Name = "_tabChan2";
            this._tabChan2.Size = new System.Drawing.Size(471, 7);
            this._tabChan2.TabIndex = 1;
            this._tabChan2.Text = "Channel 2";
            // 
            // _lblSamples
            // 
            this._lblSamples.AutoSize = true;
            this._lblSamples.Location = new System.Drawing.Point(313, 31);
            this._lblSamples.Name = "_lblSamples";
            this._lblSamples.Size = new System.Drawing.Size(93, 18);
            this._lblSamples.TabIndex = 14;
            this._lblSamples.Text = "Sample Count:";
            // 
            // _grpChan1Tol
            // 
            this._grpChan1Tol.Controls.Add(this._lblAtcTolL);
            this._grpChan1Tol.Controls.Add(this._lblAtcTolU);
            this._grpChan1Tol.Controls.Add(this._lblUpTolVPercent);
            this._grpChan1Tol.Controls.Add(this._lblUpTolHPercent);
            this._grpChan1Tol.Controls.Add(this._lblLoTolVPercent);
            this._grpChan1Tol.Controls.Add(this._lblUpTolPeakPercent);
            this._grpChan1Tol.Controls.Add(this._lblLoTolHPercent);
            this._grpChan1Tol.Controls.Add(this._lblLoTolPeakPercent);
            this._grpChan1Tol.Controls.Add(this._lblVRegTolL);
            this._grpChan1Tol.Controls.Add(this._lblHRegTolL);
            this._grpChan1Tol.Controls.Add(this._lblVRegTolU);
            this._grpChan1Tol.Controls.Add(this._lblHRegTolU);
            this._grpChan1Tol.Controls.Add(this._lblPeakTolL);
            this._grpChan1Tol.Controls.Add(this._lblPeakTolU);
            this._grpChan1Tol.Controls.Add(this._lblVRegion2);
            this._grpChan1Tol.Controls.Add(this._lblHRegion2);
            this._grpChan1Tol.Controls.Add(this._lblPeak2);
            this._grpChan1Tol.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpChan1Tol.Location = new System.Drawing.Point(14, 192);
            this._grpChan1Tol.Name = "_grpChan1Tol";
            this._grpChan1Tol.Size = new System.Drawing.Size(446, 185);
            this._grpChan1Tol.TabIndex = 13;
            this._grpChan1Tol.TabStop = false;
            // 
            // _lblAtcTolL
            // 
            this._lblAtcTolL.AutoSize = true;
            this._lblAtcTolL.Location = new System.Drawing.Point(96, 25);
            this._lblAtcTolL.Name = "_lblAtcTolL";
            this._lblAtcTolL.Size = new System.Drawing.Size(132, 18);
            this._lblAtcTolL.TabIndex = 6;
            this._lblAtcTolL.Text = "ATC Lower Tolerance";
            // 
            // _lblAtcTolU
            // 
            this._lblAtcTolU.AutoSize = true;
            this._lblAtcTolU.Location = new System.Drawing.Point(288, 24);
            this._lblAtcTolU.Name = "_lblAtcTolU";
            this._lblAtcTolU.Size = new System.Drawing.Size(131, 18);
            this._lblAtcTolU.TabIndex = 5;
            this._lblAtcTolU.Text = "ATC Upper Tolerance";
            // 
            // _lblUpTolVPercent
            // 
            this._lblUpTolVPercent.AutoSize = true;
            this._lblUpTolVPercent.Location = new System.Drawing.Point(409, 131);
            this._lblUpTolVPercent.Name = "_lblUpTolVPercent";
            this._lblUpTolVPercent.Size = new System.Drawing.Size(16, 18);
            this._lblUpTolVPercent.TabIndex = 3;
            this._lblUpTolVPercent.Text = "%";
            // 
            // _lblUpTolHPercent
            // 
            this._lblUpTolHPercent.AutoSize = true;
            this._lblUpTolHPercent.Location = new System.Drawing.Point(409, 98);
            this._lblUpTolHPercent.Name = "_lblUpTolHPercent";
            this._lblUpTolHPercent.Size = new System.Drawing.Size(16, 18);
            this._lblUpTolHPercent.TabIndex = 3;
            this._lblUpTolHPercent.Text = "%";
            // 
            // _lblLoTolVPercent
            // 
            this._lblLoTolVPercent.AutoSize = true;
            this._lblLoTolVPercent.Location = new System.Drawing.Point(220, 131);
            this._lblLoTolVPercent.Name = "_lblLoTolVPercent";
            this._lblLoTolVPercent.Size = new System.Drawing.Size(16, 18);
            this._lblLoTolVPercent.TabIndex = 3;
            this._lblLoTolVPercent.Text = "%";
            // 
            // _lblUpTolPeakPercent
            // 
            this._lblUpTolPeakPercent.AutoSize = true;
            this._lblUpTolPeakPercent.Location = new System.Drawing.Point(409, 64);
            this._lblUpTolPeakPercent.Name = "_lblUpTolPeakPercent";
            this._lblUpTolPeakPercent.Size = new System.Drawing.Size(16, 18);
            this._lblUpTolPeakPercent.TabIndex = 3;
            this._lblUpTolPeakPercent.Text = "%";
            // 
            // _lblLoTolHPercent
            // 
            this._lblLoTolHPercent.AutoSize = true;
            this._lblLoTolHPercent.Location = new System.Drawing.Point(220, 98);
            this._lblLoTolHPercent.Name = "_lblLoTolHPercent";
            this._lblLoTolHPercent.Size = new System.Drawing.Size(16, 18);
            this._lblLoTolHPercent.TabIndex = 3;
            this._lblLoTolHPercent.Text = "%";
            // 
            // _lblLoTolPeakPercent
            // 
            this._lblLoTolPeakPercent.AutoSize = true;
            this._lblLoTolPeakPercent.Location = new System.Drawing.Point(220, 64);
            this._lblLoTolPeakPercent.Name = "_lblLoTolPeakPercent";
            this._lblLoTolPeakPercent.Size = new System.Drawing.Size(16, 18);
            this._lblLoTolPeakPercent.TabIndex = 3;
            this._lblLoTolPeakPercent.Text = "%";
            // 
            // _lblVRegTolL
            // 
            this._lblVRegTolL.BackColor = System.Drawing.Color.White;
            this._lblVRegTolL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblVRegTolL.Location = new System.Drawing.Point(113, 131);
            this._lblVRegTolL.Name = "_lblVRegTolL";
            this._lblVRegTolL.Size = new System.Drawing.Size(101, 19);
            this._lblVRegTolL.TabIndex = 2;
            this._lblVRegTolL.Text = "0.0";
            this._lblVRegTolL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblHRegTolL
            // 
            this._lblHRegTolL.BackColor = System.Drawing.Color.White;
            this._lblHRegTolL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblHRegTolL.Location = new System.Drawing.Point(113, 97);
            this._lblHRegTolL.Name = "_lblHRegTolL";
            this._lblHRegTolL.Size = new System.Drawing.Size(101, 20);
            this._lblHRegTolL.TabIndex = 2;
            this._lblHRegTolL.Text = "0.0";
            this._lblHRegTolL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblVRegTolU
            // 
            this._lblVRegTolU.BackColor = System.Drawing.Color.White;
            this._lblVRegTolU.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblVRegTolU.Location = new System.Drawing.Point(302, 130);
            this._lblVRegTolU.Name = "_lblVRegTolU";
            this._lblVRegTolU.Size = new System.Drawing.Size(101, 19);
            this._lblVRegTolU.TabIndex = 2;
            this._lblVRegTolU.Text = "0.0";
            this._lblVRegTolU.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblHRegTolU
            // 
            this._lblHRegTolU.BackColor = System.Drawing.Color.White;
            this._lblHRegTolU.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblHRegTolU.Location = new System.Drawing.Point(302, 96);
            this._lblHRegTolU.Name = "_lblHRegTolU";
            this._lblHRegTolU.Size = new System.Drawing.Size(101, 20);
            this._lblHRegTolU.TabIndex = 2;
            this._lblHRegTolU.Text = "0.0";
            this._lblHRegTolU.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblPeakTolL
            // 
            this._lblPeakTolL.BackColor = System.Drawing.Color.White;
            this._lblPeakTolL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblPeakTolL.Location = new System.Drawing.Point(113, 63);
            this._lblPeakTolL.Name = "_lblPeakTolL";
            this._lblPeakTolL.Size = new System.Drawing.Size(101, 20);
            this._lblPeakTolL.TabIndex = 2;
            this._lblPeakTolL.Text = "0.0";
            this._lblPeakTolL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblPeakTolU
            // 
            this._lblPeakTolU.BackColor = System.Drawing.Color.White;
            this._lblPeakTolU.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblPeakTolU.Location = new System.Drawing.Point(302, 62);
            this._lblPeakTolU.Name = "_lblPeakTolU";
            this._lblPeakTolU.Size = new System.Drawing.Size(101, 20);
            this._lblPeakTolU.TabIndex = 2;
            this._lblPeakTolU.Text = "0.0";
            this._lblPeakTolU.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblVRegion2
            // 
            this._lblVRegion2.AutoSize = true;
            this._lblVRegion2.Location = new System.Drawing.Point(8, 132);
            this._lblVRegion2.Name = "_lblVRegion2";
            this._lblVRegion2.Size = new System.Drawing.Size(60, 18);
            this._lblVRegion2.TabIndex = 1;
            this._lblVRegion2.Text = "V-Region";
            // 
            // _lblHRegion2
            // 
            this._lblHRegion2.AutoSize = true;
            this._lblHRegion2.Location = new System.Drawing.Point(8, 98);
            this._lblHRegion2.Name = "_lblHRegion2";
            this._lblHRegion2.Size = new System.Drawing.Size(62, 18);
            this._lblHRegion2.TabIndex = 1;
            this._lblHRegion2.Text = "H-Region";
            // 
            // _lblPeak2
            // 
            this._lblPeak2.AutoSize = true;
            this._lblPeak2.Location = new System.Drawing.Point(8, 64);
            this._lblPeak2.Name = "_lblPeak2";
            this._lblPeak2.Size = new System.Drawing.Size(36, 18);
            this._lblPeak2.TabIndex = 1;
            this._lblPeak2.Text = "Peak";
            // 
            // _grpChannel1
            // 
            this._grpChannel1.Controls.Add(this._lblMinVal);
            this._grpChannel1.Controls.Add(this._lblMaxVal);
            this._grpChannel1.Controls.Add(this._lblMaxVPercent);
            this._grpChannel1.Controls.Add(this._lblMaxHPercent);
            this._grpChannel1.Controls.Add(this._lblMinVPercent);
            this._grpChannel1.Controls.Add(this._lblUnitMin);
            this._grpChannel1.Controls.Add(this._lblMinHPercent);
            this._grpChannel1.Controls.Add(this._lblUnitMax);
            this._grpChannel1.Controls.Add(this._lblVRLower);
            this._grpChannel1.Controls.Add(this._lblHRLower);
            this._grpChannel1.Controls.Add(this._lblVRUpper);
            this._grpChannel1.Controls.Add(this._lblHRUpper);
            this._grpChannel1.Controls.Add(this._lblPeakMin);
            this._grpChannel1.Controls.Add(this._lblPeakMax);
            this._grpChannel1.Controls.Add(this._lblVRegion);
            this._grpChannel1.Controls.Add(this._lblHRegion);
            this._grpChannel1.Controls.Add(this._lblPeak);
            this._grpChannel1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grpChannel1.Location = new System.Drawing.Point(14, 3);
            this._grpChannel1.Name = "_grpChannel1";
            this._grpChannel1.Size = new System.Drawing.Size(446, 183);
            this._grpChannel1.TabIndex = 7;
            this._grpChannel1.TabStop = false;
            // 
            // _lblMinVal
            // 
            this._lblMinVal.AutoSize = true;
            this._lblMinVal.Location = new System.Drawing.Point(107, 24);
            this._lblMinVal.Name = "_lblMinVal";
            this._lblMinVal.Size = new System.Drawing.Size(97, 18);
            this._lblMinVal.TabIndex = 4;
            this._lblMinVal.Text = "Minimum Value";
            // 
            // _lblMaxVal
            // 
            this._lblMaxVal.AutoSize = true;
            this._lblMaxVal.Location = new System.Drawing.Point(299, 25);
            this._lblMaxVal.Name = "_lblMaxVal";
            this._lblMaxVal.Size = new System.Drawing.Size(100, 18);
            this._lblMaxVal.TabIndex = 5;
            this._lblMaxVal.Text = "Maximum Value";
            // 
            // _lblMaxVPercent
            // 
            this._lblMaxVPercent.AutoSize = true;
            this._lblMaxVPercent.Location = new System.Drawing.Point(409, 131);
            this._lblMaxVPercent.Name = "_lblMaxVPercent";
            this._lblMaxVPercent.Size = new System.Drawing.Size(16, 18);
            this._lblMaxVPercent.TabIndex = 3;
            this._lblMaxVPercent.Text = "%";
            // 
            // _lblMaxHPercent
            // 
            this._lblMaxHPercent.AutoSize = true;
            this._lblMaxHPercent.Location = new System.Drawing.Point(409, 98);
            this._lblMaxHPercent.Name = "_lblMaxHPercent";
            this._lblMaxHPercent.Size = new System.Drawing.Size(16, 18);
            this._lblMaxHPercent.TabIndex = 3;
            this._lblMaxHPercent.Text = "%";
            // 
            // _lblMinVPercent
            // 
            this._lblMinVPercent.AutoSize = true;
            this._lblMinVPercent.Location = new System.Drawing.Point(220, 131);
            this._lblMinVPercent.Name = "_lblMinVPercent";
            this._lblMinVPercent.Size = new System.Drawing.Size(16, 18);
            this._lblMinVPercent.TabIndex = 3;
            this._lblMinVPercent.Text = "%";
            // 
            // _lblUnitMin
            // 
            this._lblUnitMin.AutoSize = true;
            this._lblUnitMin.Location = new System.Drawing.Point(220, 62);
            this._lblUnitMin.Name = "_lblUnitMin";
            this._lblUnitMin.Size = new System.Drawing.Size(22, 18);
            this._lblUnitMin.TabIndex = 3;
            this._lblUnitMin.Text = "LB";
            // 
            // _lblMinHPercent
            // 
            this._lblMinHPercent.AutoSize = true;
            this._lblMinHPercent.Location = new System.Drawing.Point(220, 98);
            this._lblMinHPercent.Name = "_lblMinHPercent";
            this._lblMinHPercent.Size = new System.Drawing.Size(16, 18);
            this._lblMinHPercent.TabIndex = 3;
            this._lblMinHPercent.Text = "%";
            // 
            // _lblUnitMax
            // 
            this._lblUnitMax.AutoSize = true;
            this._lblUnitMax.Location = new System.Drawing.Point(409, 62);
            this._lblUnitMax.Name = "_lblUnitMax";
            this._lblUnitMax.Size = new System.Drawing.Size(22, 18);
            this._lblUnitMax.TabIndex = 3;
            this._lblUnitMax.Text = "LB";
            // 
            // _lblVRLower
            // 
            this._lblVRLower.BackColor = System.Drawing.Color.White;
            this._lblVRLower.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblVRLower.Location = new System.Drawing.Point(113, 130);
            this._lblVRLower.Name = "_lblVRLower";
            this._lblVRLower.Size = new System.Drawing.Size(101, 19);
            this._lblVRLower.TabIndex = 2;
            this._lblVRLower.Text = "0.0";
            this._lblVRLower.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblHRLower
            // 
            this._lblHRLower.BackColor = System.Drawing.Color.White;
            this._lblHRLower.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblHRLower.Location = new System.Drawing.Point(113, 96);
            this._lblHRLower.Name = "_lblHRLower";
            this._lblHRLower.Size = new System.Drawing.Size(101, 20);
            this._lblHRLower.TabIndex = 2;
            this._lblHRLower.Text = "0.0";
            this._lblHRLower.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblVRUpper
            // 
            this._lblVRUpper.BackColor = System.Drawing.Color.White;
            this._lblVRUpper.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblVRUpper.Location = new System.Drawing.Point(302, 131);
            this._lblVRUpper.Name = "_lblVRUpper";
            this._lblVRUpper.Size = new System.Drawing.Size(101, 19);
            this._lblVRUpper.TabIndex = 2;
            this._lblVRUpper.Text = "0.0";
            this._lblVRUpper.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblHRUpper
            // 
            this._lblHRUpper.BackColor = System.Drawing.Color.White;
            this._lblHRUpper.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblHRUpper.Location = new System.Drawing.Point(302, 97);
            this._lblHRUpper.Name = "_lblHRUpper";
            this._lblHRUpper.Size = new System.Drawing.Size(101, 20);
            this._lblHRUpper.TabIndex = 2;
            this._lblHRUpper.Text = "0.0";
            this._lblHRUpper.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblPeakMin
            // 
            this._lblPeakMin.BackColor = System.Drawing.Color.White;
            this._lblPeakMin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblPeakMin.Location = new System.Drawing.Point(113, 62);
            this._lblPeakMin.Name = "_lblPeakMin";
            this._lblPeakMin.Size = new System.Drawing.Size(101, 20);
            this._lblPeakMin.TabIndex = 2;
            this._lblPeakMin.Text = "0.0";
            this._lblPeakMin.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblPeakMax
            // 
            this._lblPeakMax.BackColor = System.Drawing.Color.White;
            this._lblPeakMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblPeakMax.Location = new System.Drawing.Point(302, 63);
            this._lblPeakMax.Name = "_lblPeakMax";
            this._lblPeakMax.Size = new System.Drawing.Size(101, 20);
            this._lblPeakMax.TabIndex = 2;
            this._lblPeakMax.Text = "0.0";
            this._lblPeakMax.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblVRegion
            // 
            this._lblVRegion.AutoSize = true;
            this._lblVRegion.Location = new System.Drawing.Point(8, 131);
            this._lblVRegion.Name = "_lblVRegion";
            this._lblVRegion.Size = new System.Drawing.Size(60, 18);
            this._lblVRegion.TabIndex = 1;
            this._lblVRegion.Text = "V-Region";
            // 
            // _lblHRegion
            // 
            this._lblHRegion.AutoSize = true;
            this._lblHRegion.Location = new System.Drawing.Point(8, 97);
            this._lblHRegion.Name = "_lblHRegion";
            this._lblHRegion.Size = new System.Drawing.Size(62, 18);
            this._lblHRegion.TabIndex = 1;
            this._lblHRegion.Text = "H-Region";
            // 
            // _lblPeak
            // 
            this._lblPeak.AutoSize = true;
            this._lblPeak.Location = new System.Drawing.Point(8, 63);
            this._lblPeak.Name = "_lblPeak";
            this._lblPeak.Size = new System.Drawing.Size(36, 18);
            this._lblPeak.TabIndex = 1;
            this._lblPeak.Text = "Peak";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this._grpChan1Tol);
            this.panel1.Controls.Add(this._grpChannel1);
            this.panel1.Location = new System.Drawing.Point(29, 110);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(477, 386);
            this.panel1.TabIndex = 15;
            // 
            // _cmdAdvanced
            // 
            this._cmdAdvanced.Location = new System.Drawing.Point(543, 210);
            this._cmdAdvanced.Name = "_cmdAdvanced";
            this._cmdAdvanced.Size = new System.Drawing.Size(112, 38);
            this._cmdAdvanced.TabIndex = 16;
            this._cmdAdvanced.Text = "Advanced...";
            this._cmdAdvanced.UseVisualStyleBackColor = true;
            this._cmdAdvanced.Visible = false;
            this._cmdAdvanced.Click += new System.EventHandler(this._cmdAdvanced_Click);
            // 
            // _cmdSave
            // 
            this._cmdSave.Location = new System.Drawing.Point(184, 502);
            this._cmdSave.Name = "_cmdSave";
            this._cmdSave.Size = new System.Drawing.Size(158, 35);
            this._cmdSave.TabIndex = 17;
            this._cmdSave.Text = "Save Part Profile...";
            this._cmdSave.UseVisualStyleBackColor = true;
            this._cmdSave.Click += new System.EventHandler(this._cmdSave_Click);
            // 
            // _cmdSaveLogAs
            // 
            this._cmdSaveLogAs.Location = new System.Drawing.Point(348, 502);
            this._cmdSaveLogAs.Name = "_cmdSaveLogAs";
            this._cmdSaveLogAs.Size = new System.Drawing.Size(158, 35);
            this._cmdSaveLogAs.TabIndex = 18;
            this._cmdSaveLogAs.Text = "Save ATC Log As...";
            this._cmdSaveLogAs.UseVisualStyleBackColor = true;
            this._cmdSaveLogAs.Click += new System.EventHandler(this._cmdSaveLogAs_Click);
            // 
            // ATCReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(691, 562);
            this.Controls.Add(this._cmdSaveLogAs);
            this.Controls.Add(this._cmdSave);
            this.Controls.Add(this._cmdAdvanced);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._lblSamples);
            this.Controls.Add(this._tabChannels);
            this.Controls.Add(this._cmdRestart);
            this.Controls.Add(this._cmdOK);
            this.Controls.Add(this._lblTitle);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ATCReportForm";
            this.Text = "Auto Tolerance Calculation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ATCReportForm_FormClosing);
            this.Load += new System.EventHandler(this.ATCReportForm_Load);
            this._tabChannels.ResumeLayout(false);
            this._grpChan1Tol.ResumeLayout(false);
            this._grpChan1Tol.PerformLayout();
            this._grpChannel1.ResumeLayout(false);
            this._grpChannel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
