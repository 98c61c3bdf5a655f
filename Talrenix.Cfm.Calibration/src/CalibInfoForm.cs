/*
 * Edits the calibration record of a CFM monitor and starts calibration of its one or two channels.
 * On load, `Calibrate.GetAllXmlFiles` lists the saved record files and the combo box shows a
 * serial number made from each file name. Choosing one loads that file through `Calibrate.Load`
 * and fills the controls. `UpdateSave` copies the control text into the shared
 * `_calibrate.CalibrationInfo` and writes it to a file named from the serial number. It runs
 * before and after each calibration dialog and on close. The same `_calibrate` object is handed to
 * `CalibrationForm`, and clearing replaces it with a new one.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Talrenix.Cfm.Library;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Calibration
{
    public partial class CalibInfoForm : Form
    {
        #region Private Variables

        /// <summary>
        /// Record files are named PREFIX + serial + EXT, with '/' in the serial replaced by '-';
        /// `SaveCalibrationFile` builds names this way and `PopulateComboBox` reverses it, so the
        /// two must stay in step.
        /// </summary>
        private const String PREFIX = "CFM_SN_";    // CFM Serial No. file naming prefix
        private const String EXT = ".xml";          // CFM Serial No. file naming extension
        /// <summary>
        /// Holds the paths in the same order as the combo box items, so a combo `SelectedIndex` is
        /// also an index into this array; it stays null if `GetAllXmlFiles` reports failure.
        /// </summary>
        private String[] _xmlDataFiles;             // Available calibration xml data files
        private GroupBox _grpCompany;
        private Label _lblCompAddress;
        private TextBox _txtCompAddress;
        private Label _lblCompName;
        private GroupBox _grpDevice;
        private GroupBox _grpSensor;
        private TextBox _txtSensPartNo;
        private Label _lblSensPartNo;
        private GroupBox _grpCFM;
        private Label _lblCfmSerNo;
        private TextBox _txtCalDevMake;
        private Label _lblCalDevMake;
        private TextBox _txtSensSerNo;
        private Label _lblSensSerNo;
        private TextBox _txtCalDevCode;
        private Label _lblCalDevCode;
        private TextBox _txtCalDevSerNo;
        private Label _lblCalDevSerNo;
        private TextBox _txtCalDevModel;
        private Label _lblCalDevModel;
        private TextBox _txtCfmCalLimit;
        private Label _lblCalLimit;
        private Button _cmdCalPress1;
        private Button _cmdCancel;
        private ComboBox _cboCfmSerNo;
        private TextBox _txtCompName;
        private Button _cmdReset;
        /// <summary>
        /// Its `Connected`, `ChannelCount` and per-channel `IsCalibrated` flags drive which buttons
        /// are enabled and what the status labels show.
        /// </summary>
        private CfmDeviceModel _model;              // CFM device model
        /// <summary>
        /// Carries the record being edited; `CalibrationForm` receives this same instance, so
        /// values it sets are kept by the next save here.
        /// </summary>
        private Calibrate _calibrate;
        private Label _lblLastCalDate;
        private Panel _panChan2;
        private Label _lblLastCalDate2;
        private Label _lblLastCal2;
        private GroupBox _grpSensor2;
        private TextBox _txtSensSerNo2;
        private Label _lblSensSerNo2;
        private TextBox _txtSensPartNo2;
        private Label _lblSensPartNo2;
        private Button _cmdCalPress2;
        private Label _lblLastCal;
        #endregion

        #region Constructors

        /// <summary>Constructor</summary>
        /// <param name="model">Device model</param>
        public CalibInfoForm(CfmDeviceModel model)
        {
            InitializeComponent();

            _model = model;
            // The second channel's button needs both a connection and a two-channel device.
            _cmdCalPress1.Enabled = _model.Connected;
            _cmdCalPress2.Enabled = _model.Connected && _model.ChannelCount == 2;
            _calibrate = new Calibrate();

            // When `DeviceSettings` is null, the channel 2 panel keeps its designer default of
            // enabled.
            if (model.Memory.DeviceSettings != null)
            {
                _panChan2.Enabled = _model.Connected && _model.ChannelCount == 2;
            }

            // `InitializeComponent` already subscribed `CalibInfoForm_Load`, so the file list is
            // filled first and the status labels are refreshed after it.
            Load += new EventHandler((e, m) => UpdateCalibrateLabel(model));
            // The missing-connection warning waits for `Shown`, so it appears over the visible
            // form.
            Shown += new EventHandler((e, m) =>
                {
                    if (!_model.Connected)
                    {
                        CfmMessages.NoConnection();
                    }
                });
            // Sets all control texts once at construction; the status labels it resets are
            // overwritten by the `Load` handler.
            Translate(CfmOps.RM, ResourceManager.CultureInfo);
        }

        #endregion

        #region Public Methods

        /// <summary>Translates control text based on language selection.</summary>
        /// <param name="resources">ResourceManager</param>
        /// <param name="culture">CultureInfo</param>
        public void Translate(ResourceManager resources, CultureInfo culture)
        {
            // Only the window title uses the passed culture; the other lookups use the resource
            // manager's default (current UI) culture.
            Text = resources.GetString("Cal_CalibInfo", culture);

            _grpCFM.Text = resources.GetString("Cal_CfmMonitor");
            _lblCfmSerNo.Text = resources.GetString("Cal_SerialNo");
            _lblCalLimit.Text = resources.GetString("Cal_CalLimit") + " (+/-%)";

            _grpSensor.Text = resources.GetString("Cal_Sensor") + " 1";
            _grpSensor2.Text = resources.GetString("Cal_Sensor") + " 2";
            _lblSensPartNo.Text = resources.GetString("DF_Profile");
            _lblSensPartNo2.Text = resources.GetString("DF_Profile");
            _lblSensSerNo.Text = resources.GetString("Cal_SerialNo");
            _lblSensSerNo2.Text = resources.GetString("Cal_SerialNo");

            _grpDevice.Text = resources.GetString("Cal_CalibrateDev");
            _lblCalDevMake.Text = resources.GetString("Cal_Make");
            _lblCalDevModel.Text = resources.GetString("Cal_Model");
            _lblCalDevSerNo.Text = resources.GetString("Cal_SerialNo");
            _lblCalDevCode.Text = resources.GetString("Cal_DateCode");

            _grpCompany.Text = resources.GetString("Cal_CompInfo");
            _lblCompName.Text = resources.GetString("Cal_Name");
            _lblCompAddress.Text = resources.GetString("Cal_Address");

            _cmdReset.Text = resources.GetString("Cal_ClearInfo");
            _cmdCalPress1.Text = resources.GetString("Cal_CalPress") + "...";
            _cmdCalPress2.Text = resources.GetString("Cal_CalPress") + "#2...";
            _cmdCancel.Text = resources.GetString("UM_Close");

            _lblLastCal.Text = resources.GetString("Cal_LastCalibData");
            _lblLastCal2.Text = resources.GetString("Cal_LastCalibData");
            // Both status labels start as not calibrated; `UpdateCalibrateLabel` replaces this
            // with the channels' real state on `Load`.
            _lblLastCalDate.Text = CfmOps.RM.GetString("Cal_NotCalibrated");
            _lblLastCalDate2.Text = CfmOps.RM.GetString("Cal_NotCalibrated");
        }

        #endregion

        #region Private Methods

        #region GUI Event Handling

        /// <summary>Gets all the calibration xml files and populates the
        /// combo box with the CFM serial number</summary>
        /// <param name="sender"></param><param name="e"></param>
        private void CalibInfoForm_Load(object sender, EventArgs e)
        {
            String[] fileNames = null;
            // On failure the combo box stays empty and `_xmlDataFiles` stays null, so only typed
            // serial numbers can be used.
            if (_calibrate.GetAllXmlFiles(ref fileNames))
            {
                _xmlDataFiles = fileNames;
                PopulateComboBox(fileNames);
            }
        }

        /// <summary>Populates combo box with CFM serial number text</summary>
        /// <param name="fileNames">All available calibration xml data filenames</param>
        private void PopulateComboBox(String[] fileNames)
        {
            _cboCfmSerNo.Items.Clear();
            foreach (String xmlFileName in fileNames)
            {
                String cboText = Path.GetFileNameWithoutExtension(xmlFileName);
                // Assumes each name begins with PREFIX. Example: "CFM_SN_AB-12.xml" gives
                // "CFM_SN_AB-12", then "AB-12", then "AB/12" after the next step.
                cboText = cboText.Remove(0, PREFIX.Length);
                cboText = cboText.Replace('-', '/');

                _cboCfmSerNo.Items.Add(cboText);
            }
        }

        /// <summary>Invokes Calibrate Form dialog box</summary>
        /// <param name="sender"></param><param name="e"></param>
        private void OnCalibPress1(object sender, EventArgs e)
        {
            if (!_model.Connected)
            {
                CfmMessages.NoConnection();
                return;
            }

            // Button 1 always calibrates channel index 0.
            ShowCalibrateForm(0);
        }


        /// <summary>Invokes Calibrate Form dialog box</summary>
        /// <param name="sender"></param><param name="e"></param>
        private void OnCalibPress2(object sender, EventArgs e)
        {
            if (!_model.Connected)
            {
                CfmMessages.NoConnection();
                return;
            }

            ShowCalibrateForm(1);
        }

        /// <summary>Invokes Calibrate Form dialog box</summary>
        private void ShowCalibrateForm(int channelIndex)
        {
            // A typed serial that matches no file is accepted; only an empty, unselected combo box
            // is refused.
            if (_cboCfmSerNo.SelectedIndex == -1 && String.IsNullOrEmpty(_cboCfmSerNo.Text))
            {
                MessageBox.Show(CfmOps.RM.GetString("msg_EnterSerialNo"), "ForceView",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                _cboCfmSerNo.Focus();
                return;
            }

            // Only channel indexes 0 and 1 exist on this form; any other value returns silently.
            if (channelIndex < 0 || channelIndex > 1)
            {
                return;
            }

            // Saving first puts the current form values into the shared `_calibrate` before
            // `CalibrationForm` reads it, and writes the file if a serial is set.
            UpdateSave();

            using (CalibrationForm calibForm = new CalibrationForm(_model, channelIndex, _calibrate))
            {
                // If this returns false, no dialog is shown and nothing is saved or refreshed.
                if (calibForm.PromptToClearCFM(true))
                {
                    calibForm.ShowDialog();
                    // `UpdateCalibInfo` writes only the form's own fields, so anything the dialog
                    // stored in `CalibrationInfo` survives this second save.
                    UpdateSave();
                    // The flag is reset first, so a channel with no memory or no calibration
                    // settings ends up not calibrated.
                    _model.Channels[channelIndex].IsCalibrated = false;

                    if (_model.Channels[channelIndex].Memory != null && _model.Channels[channelIndex].Memory.CalibrationSettings != null)
                    {
                        // Calibrated means a non-zero slope or intercept. Example: slope 0 and
                        // intercept 0 gives false; slope 1.02 with intercept 0 gives true.
                        _model.Channels[channelIndex].IsCalibrated = _model.Channels[channelIndex].Memory.CalibrationSettings.Intercept != 0
                            || _model.Channels[channelIndex].Memory.CalibrationSettings.Slope != 0;
                    }

                    UpdateCalibrateLabel(_model);
                }
            }
        }

        /// <summary>Updates the calibrate label text and color</summary>
        /// <param name="model">CFM Model</param>
        private void UpdateCalibrateLabel(CfmDeviceModel model)
        {
            // `BeginInvoke` needs the window handle, which exists during `Load` and after the
            // dialog. The label update runs later on the UI thread, after the current handler
            // returns.
            BeginInvoke(new MethodInvoker(() =>
            {
                // The count checks keep a one-channel model from indexing past its list; that
                // model's channel 2 label always shows not calibrated in yellow.
                if (model.Channels.Count > 0 && model.Channels[0].IsCalibrated)
                {
                    _lblLastCalDate.Text = CfmOps.RM.GetString("Cal_Calibrated");
                    _lblLastCalDate.BackColor = System.Drawing.Color.Lime;
                }
                else
                {
                    _lblLastCalDate.Text = CfmOps.RM.GetString("Cal_NotCalibrated");
                    _lblLastCalDate.BackColor = System.Drawing.Color.Yellow;
                }

                // Green (`Lime`) marks a calibrated channel and yellow an uncalibrated one, the
                // same way for both labels.
                if (model.Channels.Count > 1 && model.Channels[1].IsCalibrated)
                {
                    _lblLastCalDate2.Text = CfmOps.RM.GetString("Cal_Calibrated");
                    _lblLastCalDate2.BackColor = System.Drawing.Color.Lime;
                }
                else
                {
                    _lblLastCalDate2.Text = CfmOps.RM.GetString("Cal_NotCalibrated");
                    _lblLastCalDate2.BackColor = System.Drawing.Color.Yellow;
                }
            }));
        }

        /// <summary>Saves calibration info to xml data file</summary>
        /// <param name="sender"></param><param name="e"></param>
        private void OnCalInfoClose(object sender, EventArgs e)
        {
            // The designer gives this button `DialogResult.Cancel` and makes it the form's
            // `CancelButton`. Escape therefore also comes here, saves, and ends the dialog with
            // OK.
            UpdateSave();
            DialogResult = DialogResult.OK;
        }

        /// <summary>Updates calibration xml data and saves it to file</summary>
        /// <returns>true, if file has been saved to file</returns>
        private bool UpdateSave()
        {
            // Controls are copied first so the file reflects what is on screen; the result is
            // false when no serial is set or `Save` fails.
            UpdateCalibInfo();
            return SaveCalibrationFile();
        }

        /// <summary>Saves calibration xml data to file</summary>
        /// <returns>true, if file has been saved</returns>
        private bool SaveCalibrationFile()
        {
            // With no serial there is no file name, so nothing is written.
            if (String.IsNullOrEmpty(_calibrate.CalibrationInfo.CfmSerialNo))
            {
                return false;
            }

            // Example: serial "AB/12" is saved as "CFM_SN_AB-12.xml" in `_calibrate.DirPath`.
            String fileName = PREFIX + _calibrate.CalibrationInfo.CfmSerialNo.Replace('/', '-') + EXT;
            String filePath = Path.Combine(_calibrate.DirPath, fileName);
            return _calibrate.Save(filePath);
        }

        /// <summary>Gets calibration xml data from xml file</summary>
        /// <param name="dataPath">Full path to the xml data file</param>
        /// <returns>Calibration xml data</returns>
        private Calibrate.Information LoadCalibrationFile(String dataPath)
        {
            Calibrate.Information calibInfo = null;
            Object calibDataObj;

            // Returns null both when `Load` fails and when the loaded object is not a
            // `Calibrate.Information`.
            if (_calibrate.Load(dataPath, out calibDataObj))
            {
                calibInfo = calibDataObj as Calibrate.Information;
            }
            return calibInfo;
        }

        /// <summary>Sets control values using xml calibration data</summary>
        /// <param name="calInfo">Calibration xml data</param>
        private void UpdateControls(Calibrate.Information calInfo)
        {
            if (calInfo != null)
            {
                // The loaded record replaces the one being edited, so later saves write to it,
                // including values such as calibration factors that have no control here.
                _calibrate.CalibrationInfo = calInfo;
                _txtCfmCalLimit.Text = calInfo.CalibrationLimit.ToString();
                _cboCfmSerNo.Text = calInfo.CfmSerialNo;
                _txtCompAddress.Text = calInfo.CompanyAddress;
                _txtCompName.Text = calInfo.CompanyName;
                _txtSensPartNo.Text = calInfo.SensorPartNo1;
                _txtSensSerNo.Text = calInfo.SensSerialNo1;
                _txtSensPartNo2.Text = calInfo.SensorPartNo2;
                _txtSensSerNo2.Text = calInfo.SensSerialNo2;
                _txtCalDevCode.Text = calInfo.DevDateCode;
                _txtCalDevMake.Text = calInfo.DevMake;
                _txtCalDevModel.Text = calInfo.DevModel;
                _txtCalDevSerNo.Text = calInfo.DevSerialNo;

                // A record with a second sensor part number disables the channel 2 panel on a
                // one-channel device; otherwise the panel state is left as it was.
                if (!String.IsNullOrEmpty(calInfo.SensorPartNo2) && _model.ChannelCount == 1)
                {
                    _panChan2.Enabled = false;
                }
            }
            else
            {
                // Used by the clear action. It empties the text fields only; the panel state,
                // status labels and combo box items are unchanged.
                _txtCfmCalLimit.Text = "";
                _cboCfmSerNo.Text = "";
                _txtCompAddress.Text = "";
                _txtCompName.Text = "";
                _txtSensPartNo.Text = "";
                _txtSensSerNo.Text = "";
                _txtSensPartNo2.Text = "";
                _txtSensSerNo2.Text = "";
                _txtCalDevCode.Text = "";
                _txtCalDevMake.Text = "";
                _txtCalDevModel.Text = "";
                _txtCalDevSerNo.Text = "";
            }
        }

        /// <summary>Validates calibration date</summary>
        /// <param name="dateStamp">Calibration date string</param>
        /// <returns>Validated calibration date</returns>
        private String ValidateCalDate(String dateStamp)
        {
            DateTime calDate;
            String validCalDate = CfmOps.RM.GetString("Cal_NotCalibrated");

            // Returns the not-calibrated text unless the stamp parses under the current culture
            // with a year after 2015; a parsed later date comes back as year-month-day text.
            if (!String.IsNullOrEmpty(dateStamp) && DateTime.TryParse(dateStamp, out calDate))
            {
                validCalDate = calDate.Year > 2015 ? calDate.ToString("yyyy-MM-dd") : validCalDate;
            }

            return validCalDate;
        }

        /// <summary>Updates the xml calibration data. Does not modify the following info:
        /// 1. last calibration date, 2. Calibration factors</summary>
        private void UpdateCalibInfo()
        {
            float calLimit;
            // Text that does not parse as a number (current culture) leaves the previous limit in
            // place rather than clearing it.
            if (float.TryParse(_txtCfmCalLimit.Text, out calLimit))
            {
                _calibrate.CalibrationInfo.CalibrationLimit = calLimit;
            }

            // Serials are stored in upper case, so "ab/12" is saved as "AB/12". An empty combo box
            // keeps the previous serial instead of wiping it.
            String cfmSerNo = _cboCfmSerNo.Text.ToUpper();
            if (!String.IsNullOrEmpty(cfmSerNo))
            {
                _calibrate.CalibrationInfo.CfmSerialNo = cfmSerNo;
            }

            // The remaining fields are copied as typed, empty strings included, with no checks.
            _calibrate.CalibrationInfo.CompanyAddress = _txtCompAddress.Text;
            _calibrate.CalibrationInfo.CompanyName = _txtCompName.Text;
            _calibrate.CalibrationInfo.SensorPartNo1 = _txtSensPartNo.Text;
            _calibrate.CalibrationInfo.SensSerialNo1 = _txtSensSerNo.Text;
            _calibrate.CalibrationInfo.SensorPartNo2 = _txtSensPartNo2.Text;
            _calibrate.CalibrationInfo.SensSerialNo2 = _txtSensSerNo2.Text;
            _calibrate.CalibrationInfo.DevDateCode = _txtCalDevCode.Text;
            _calibrate.CalibrationInfo.DevMake = _txtCalDevMake.Text;
            _calibrate.CalibrationInfo.DevModel = _txtCalDevModel.Text;
            _calibrate.CalibrationInfo.DevSerialNo = _txtCalDevSerNo.Text;
        }

        /// <summary>Event handler when a CFM serial number has been selected in the combo box</summary>
        /// <param name="sender">ComboBox</param>
        /// <param name="e"></param>
        private void OnCfmSerialSelect(object sender, EventArgs e)
        {
            ComboBox cboSerial = sender as ComboBox;
            if (cboSerial != null)
            {
                int index = cboSerial.SelectedIndex;
                // Typed text that matches no item leaves the index at -1, so nothing is loaded.
                if (index != -1)
                {
                    // Depends on `_xmlDataFiles` being in the same order as the items added by
                    // `PopulateComboBox`.
                    String xmlFileName = _xmlDataFiles[index];
                    if (!String.IsNullOrEmpty(xmlFileName))
                    {
                        Calibrate.Information calibInfo = LoadCalibrationFile(xmlFileName);
                        // If loading fails, the controls keep their current values.
                        if (calibInfo != null)
                        {
                            UpdateControls(calibInfo);
                        }
                    }
                }
            }
        }

        /// <summary>Clears calibration info from control and calibrator</summary>
        /// <param name="sender"></param><param name="e"></param>
        private void OnClearInfo(object sender, EventArgs e)
        {
            // `Button2` (No) is the default, so pressing Enter does not clear the data.
            DialogResult result = MessageBox.Show(CfmOps.RM.GetString("msg_ClearAllInformation"), "ForceView",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Yes)
            {
                // A new `Calibrate` drops the loaded record from memory only; files on disk and
                // the combo box list stay as they were.
                _calibrate = new Calibrate();
                UpdateControls(null);
            }
        }

        #endregion

        #endregion
    }
}
