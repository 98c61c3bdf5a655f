using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;

namespace Talrenix.Cfm.Calibration
{
	/// <summary>
	/// This implements the modeless CFM calibration dialog.  The calibration process is two steps. First a CFM sample is taken, and the device sample
	/// is entered. This is then repeated for the different specified force ranges on each unit. Calibration data must be entered in the correct order
	/// to build the affine transform used to adjust peak forces in the static mode of operation. Once the CFM uses adjusted peak forces, new testing with
	/// the device takes place and the device peak forces are finally corrected using a simple linear transform.  
	/// </summary>
	public partial class CalibrationForm : Form
	{
		#region Fields

		private readonly CfmDeviceModel _model;
		private readonly CfmChannel     _cfmChannel;
		private Calibrate		_calibrate;
		private const int		ENABLE_CAL = 3;
		private const int		ENABLE_REPORT = 3;
		private bool			_is2ndPass;
		private ushort			_actPeak;
		private int				_currentCalibCount;
		private string 			_sensUnits;

		private readonly List<Label>	_listRange		= new List<Label>();
		private readonly List<Label>	_listPeakForce	= new List<Label>();
		private readonly List<TextBox>  _listCalibValue = new List<TextBox>();
		private readonly List<Button>	_listResetBtn	= new List<Button>(); 

		#endregion

		#region Properties

		public string CalibrationDate { get; set; }

		#endregion

		#region Construction

		/// <summary>
		/// Construct the new modeless dialog and show it.
		/// </summary>
		/// <param name="model">Attached CFM or CFM 1000 device</param>
		/// <param name="chanID">Channel on this device</param>
		public CalibrationForm(CfmDeviceModel model, int chanID, Calibrate calibObj)
		{
			InitializeComponent();
			StartPosition = FormStartPosition.CenterParent;

			_calibrate = calibObj;

			// Grab the specified CFM channel
			_cfmChannel = model.Channels[chanID];
			_model      = model;

			_model.NewDataResponseArrived += OnNewDataResponse;

			// Translate to local language
			Translate(CfmOps.RM, ResourceManager.CultureInfo);

			// Populate the sensor units with appropriate options
			EnumKeyReader.AddComboEnumItems(_cboUnits, typeof(SensorUnits));
			// Units come from the device registry only when channel memory was read. Otherwise
			// pounds are assumed.
			if (_cfmChannel.Memory != null)
			{
				// Select the available units from the initialization string reading
				_cboUnits.SelectedItem = (SensorUnits)Enum.Parse(typeof(SensorUnits), model.Registry.RangeUnits);
			}
			else
			{
				// Default to pounds, since the older device will only support US English
				_cboUnits.SelectedItem = SensorUnits.LB;
			}

            // retreive the sensor units 
		    _sensUnits = _cboUnits.SelectedItem.ToString();

            // Store lables/values for easy iteration through peak ranges
		    _listRange.Add(_lblRange1);
            _listRange.Add(_lblRange2);
            _listRange.Add(_lblRange3);
            _listRange.Add(_lblRange4);
            _listRange.Add(_lblRange5);
            _listRange.Add(_lblRange6);
            _listRange.Add(_lblRange7);
            _listRange.Add(_lblRange8);

            _listPeakForce.Add(_lblPeak1);
            _listPeakForce.Add(_lblPeak2);
            _listPeakForce.Add(_lblPeak3);
            _listPeakForce.Add(_lblPeak4);
            _listPeakForce.Add(_lblPeak5);
            _listPeakForce.Add(_lblPeak6);
            _listPeakForce.Add(_lblPeak7);
            _listPeakForce.Add(_lblPeak8);

            _listCalibValue.Add(_txtCalData1);
            _listCalibValue.Add(_txtCalData2);
            _listCalibValue.Add(_txtCalData3);
            _listCalibValue.Add(_txtCalData4);
            _listCalibValue.Add(_txtCalData5);
            _listCalibValue.Add(_txtCalData6);
            _listCalibValue.Add(_txtCalData7);
            _listCalibValue.Add(_txtCalData8);

            _listResetBtn.Add(_cmdReset1);
            _listResetBtn.Add(_cmdReset2);
            _listResetBtn.Add(_cmdReset3);
            _listResetBtn.Add(_cmdReset4);
            _listResetBtn.Add(_cmdReset5);
            _listResetBtn.Add(_cmdReset6);
            _listResetBtn.Add(_cmdReset7);
            _listResetBtn.Add(_cmdReset8);

			// Need to receive key-down events from textboxes
            foreach (TextBox textbox in _listCalibValue)
            {
                textbox.KeyDown += OnKeyDownCalData;
            }
		}

		#endregion

        /// <summary>
        /// Converts a SensorUnit to a ReportWrapper.ConvFactor
        /// </summary>
        /// <param name="selectedUnits"></param>
        /// <returns></returns>
	    private ReportWrapper.ConvFactor GetWrapperConversionFactor(SensorUnits selectedUnits)
	    {
	        switch (selectedUnits)
	        {
                case SensorUnits.KG: return ReportWrapper.ConvFactor.KGF;
                case SensorUnits.N: return ReportWrapper.ConvFactor.NWT;
                default: return ReportWrapper.ConvFactor.LBS;
	        }
	    }

		/// <summary>
		/// Monitor all incoming events.
		/// </summary>
		/// <param name="obj">Object of opportunity</param>
        private void OnNewDataResponse(object obj)
		{
			// For safety, the dialog may be opened with no device attached
			// Ignore all events on this dialog until the offending command is corrected
			if (_model.Channels.Count == 0) return;

			try
			{
				var response = obj as BinaryCurveResponse;
				// Responses for other channels on the same device are ignored.
				if (response != null && response.Channel == _cfmChannel.Number)
				{
					// The raw peak is stored before the display update, so an accept always uses
					// the latest value for this channel, even if the queued label update has not
					// run yet.
					_actPeak = response.ActPeak;
					UpdateUI(response);
				}
			}
			catch{}
		}

		/// <summary>
		/// On Form load reset the calibration state
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e)
		{
			// Each opening of the form starts counting from zero, whatever the shared list already
			// holds.
			LoadPreviousCalibData();
		}

		/// <summary>
		/// Reset the calibration count
		/// </summary>
		private void LoadPreviousCalibData()
		{
            // Take initial pass through cal application
		    _currentCalibCount = 0;
		}

		/// <summary>
		/// Button down on on device entry path. If valid, we have completed the second stage of data
		/// entry for this calibration and it may be recorded.
		/// </summary>
		private void OnKeyDownCalData(object sender, KeyEventArgs e)
		{
            if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Return))
            {
                var tbox = sender as TextBox;
                float val;
                // Pressing Enter in a row replaces only the device reading of the entry held in
                // `Tag`. `Tag` is set when a peak is accepted and cleared on reset, and text that
                // does not parse is ignored.
                if ((tbox != null) && ((tbox.Text.Length > 0) && Single.TryParse(tbox.Text, out val)))
                {
                    ((Calibrate.Information.CalibrationData)tbox.Tag).DevPeak = val;
                }
            }
		}

		/// <summary>
		/// Update the UI with the new peak forces
		/// </summary>
		private void UpdateUI(BinaryCurveResponse cr)
		{
			// Data responses can arrive off the UI thread. `BeginInvoke` queues the update without
			// blocking the thread that raised the event.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(() => UpdateUI(cr)));
				return;
			}
			// Show the new peak reading
		    _lblPeakActual.Text = String.Format("{0} {1}", cr.ActPeak, _sensUnits);
			// Focus moves to the accept button so the new peak can be taken with one key press.
			_cmdPeakEnter.Focus();
		}

		/// <summary>
		/// Occurs when the user wants to accept a new peak force, without any regard as to whether the total data is good.
		/// </summary>
		private void OnAcceptPeakForce(object sender, EventArgs e)
		{
            // Nothing is accepted once every range row is filled, or while no peak has arrived
            // yet. `_actPeak` is unsigned, so it stays 0 until the first response for this
            // channel.
            if ((_currentCalibCount >= _listPeakForce.Count) || (_actPeak < 1)) return;

            // Get the peak # from the user
			using (var promptForm = new PromptDevCalForm(_currentCalibCount))
			{
				if (promptForm.ShowDialog() == DialogResult.OK)
				{
                    float convFactor = (float)ReportWrapper.GetConvFactor(GetWrapperConversionFactor((SensorUnits)_cboUnits.SelectedItem));

                    // Peak value from the device should be converted to Newtons for the calibration report
                    var devPeak = promptForm.DeviceValue;
                    // This is the device reading in the units the conversion factor maps to, used
                    // only to pick the range.
                    double dPeak = devPeak * convFactor;

                    // Find out which peakrange the device reading falls into... this is the only valid value and all other fields must be disregarded
                    int rangeIndex = FindRangeIndex(dPeak);
                    if (rangeIndex != -1)
                    {
                        var data = new Calibrate.Information.CalibrationData();

                        // Store this calibration data
                        data.Channel = _cfmChannel.Number;

                        // For units other than pounds and newtons, both readings are stored
                        // multiplied by the conversion factor. For pounds and newtons they are
                        // stored exactly as read.
                        if (((SensorUnits)_cboUnits.SelectedItem != SensorUnits.LB) && ((SensorUnits)_cboUnits.SelectedItem != SensorUnits.N))
                        {
                            data.DevPeak = (float)devPeak * convFactor;
                            data.CfmPeak = _actPeak * convFactor;
                        }
                        else
                        {
                            data.DevPeak = (float)devPeak;
                            data.CfmPeak = _actPeak;
                        }

                        // Remove existing cal data at the "current position" position
                        _calibrate.CalibrationInfo.CalibrationDataList.RemoveAt(rangeIndex);

                        // Add new calibration data at position in the list based on range
                        _calibrate.CalibrationInfo.CalibrationDataList.Insert(rangeIndex, data);

                        // Get updated count of records for this channel
                        _currentCalibCount = _calibrate.GetDataCount(_cfmChannel.Number);

                        // Both values are shown with two decimals in the units they were stored
                        // in.
                        _listPeakForce[rangeIndex].Text = String.Format("{0:0.00}", data.CfmPeak);
                        _listCalibValue[rangeIndex].Text = String.Format("{0:0.00}", data.DevPeak);
                        _listCalibValue[rangeIndex].Enabled = true;
                        _listCalibValue[rangeIndex].Tag = data;

                        // `HighlightRange(false)` bolds the rows that now have an enabled entry
                        // box.
                        HighlightRange(false);

                        if (_is2ndPass && (_currentCalibCount >= _listPeakForce.Count))
                            MessageBox.Show(CfmOps.RM.GetString("msg_CalibrationComplete"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // See if minimum count has been met... if so enable calibrate
                        if (!_is2ndPass && (_currentCalibCount >= ENABLE_CAL))
                        {
                            MessageBox.Show(CfmOps.RM.GetString("msg_1stPassComplete"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            _cmdCalibrate.Enabled = true;
                            _cmdReport.Enabled = false;
                        }
                        // Else.. we are already calibrated
                        else if (_currentCalibCount >= ENABLE_REPORT)
                        {
                            _cmdCalibrate.Enabled = false;
                            _cmdReport.Enabled = true;
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Reset a specified range
        /// </summary>
	    private void ResetData(int index)
	    {
            _calibrate.CalibrationInfo.CalibrationDataList.RemoveAt(index);
            _calibrate.CalibrationInfo.CalibrationDataList.Insert(index, new Calibrate.Information.CalibrationData());

            _currentCalibCount = _calibrate.GetDataCount(_cfmChannel.Number);

            // After a reset, both buttons depend only on the remaining count. This can enable both
            // at once, whichever pass is active.
            _cmdCalibrate.Enabled = (_currentCalibCount >= ENABLE_CAL);
            _cmdReport.Enabled    = (_currentCalibCount >= ENABLE_REPORT);

            // Update UI with reset range value
            _listPeakForce[index].Text      = "";
            _listCalibValue[index].Text     = "";
            _listCalibValue[index].Enabled  = false;
            _listCalibValue[index].Tag      = null;

	        HighlightRange();
	    }

        /// <summary>
        /// Bolds all enabled calibration ranges
        /// </summary>
        /// <param name="reset"></param>
        private void HighlightRange(bool reset = false)
        {
            for (int i = 0; i < _listCalibValue.Count; i++)
            {
                // A new font is built from the current one, so only the style changes and the size
                // and family are kept.
                var ft = _listRange[i].Font;

                // Passing `reset` true greys every row, whatever its enabled state.
                if (_listCalibValue[i].Enabled && !reset)
                {
                    _listRange[i].Font = new Font(ft, FontStyle.Bold);
                    _listRange[i].ForeColor = Color.Black;
                }
                else
                {
                    _listRange[i].Font = new Font(ft, FontStyle.Regular);
                    _listRange[i].ForeColor = Color.Gray;
                }
            }
        }

        /// <summary>
        /// Finds the correct calibration range
        /// </summary>
        /// <param name="peak"></param>
        /// <returns>Index of the range matching peak</returns>
        private int FindRangeIndex(double peak)
        {
            int index = 0;
            int resValue = -1;
            
            // Every range whose lower bound is at or below the peak overwrites the result, so the
            // last match wins. This is correct only if the enum values ascend. With lower bounds
            // 300, 500 and 1000, a peak of 1200 matches all three and returns index 2. A peak
            // below the first bound, or at or above 4000, returns -1. `RangeCount` is skipped and
            // is not counted as a range.
            foreach (PeakRange range in Enum.GetValues(typeof(PeakRange)))
            {
                if (range != PeakRange.RangeCount)
                {
                    if ((peak >= (int)range) && (peak < 4000.0))
                        resValue = index;

                    index++;
                }
            }

            return resValue;
        }

		/// <summary>
		/// Suppress all key presses on the units selector
		/// </summary>
		private void OnKeyDownUnits(object sender, KeyEventArgs e)
		{
			e.SuppressKeyPress = true;
		}

		/// <summary>
		/// Translate to local language
		/// </summary>
		/// <param name="resources">Getting our strings from</param>
		/// <param name="culture">Language you want these in</param>
		public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture)
		{
			Text					= resources.GetString("Cal_Calibration", culture);

			// Group boxes
			_grpCalData.Text		= resources.GetString("Cal_CalibrationData");

			// Labels
			_lblCalDevice.Text		= resources.GetString("Cal_Calibration");
			_lblCfmPeak.Text		= "CFM " + resources.GetString("Hst_TitlePeak");
            _lblCfmPeakForce.Text   = "CFM " + resources.GetString("SPC_Adv_PeakForce");
			_lblForceRange.Text		= resources.GetString("Hst_PeakSampleRange");
			_lblUnits.Text			= resources.GetString("set_CS_SensorUnits");

			_cmdCalibrate.Text		= resources.GetString("Cal_Calibrate");
			_cmdReport.Text			= "PDF " + resources.GetString("Cal_Report") + "...";
			_cmdClear.Text			= resources.GetString("MDI_Clear") + "...";
			_cmdClose.Text			= resources.GetString("UM_Close");

            foreach (Button actBtn in _listResetBtn)
            {
                _toolTip1.SetToolTip(actBtn, resources.GetString("MDI_Clear"));
            }

			// Add the current sensor range
			if (_cfmChannel.Memory != null)
			{
				_lblCurSensRange.Visible = true;
				var modes = new List<string>();
				// Only the first listed sensor mode is shown. If no mode is listed, the range line
				// is hidden.
				modes.AddRange(EnumKeyReader.ValuesOf(_cfmChannel.Memory.ChannelSettings.SensorMode));
				if (modes.Count > 0)
				{
					_lblCurSensRange.Text = String.Format("{0}: {1} {2} ({3})", resources.GetString("set_CS_SensorRange"), _cfmChannel.Memory.ChannelSettings.SensorRange, _cfmChannel.CfmModel.Registry.RangeUnits, modes[0]);
				}
				else
				{
					_lblCurSensRange.Visible = false;
				}

			}
			else
			{
				_lblCurSensRange.Visible = false;
			}
		}

		/// <summary>
		/// User wants to close without any more action. Any changes are persisted, so don't have to worry about that.
		/// </summary>
		private void OnCalibClose(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Tell the instrument this data and cause it to regenerate a new transform that updates the CFM affine static transform.
		/// </summary>
		private void OnCalibrate(object sender, EventArgs e)
		{
			var expirationMonths = 0;

			double transformM, transformB;
			if (_calibrate.GetCalibrationValues(_cfmChannel.Number, out transformM, out transformB))
			{
				// Prompt for calibration expire date
				using (var calibForm = new ExpiryDateForm())
				{
					// If the expiry dialog is cancelled, the calibration is sent with an
					// expiration value of 0.
					if (calibForm.ShowDialog() == DialogResult.OK)
					{
						expirationMonths = calibForm.DaysToExpire;
					}
				}

				// Transmit the values to the device
				string commandResponse;
				var date = DateTime.Now.ToString("yyyy-MM-dd");
				if (_cfmChannel.SetCalibration(transformM, transformB, date, expirationMonths, out commandResponse))
				{
                    //Update calibration the CFM, use the reported date
                    CalibrationDate = commandResponse;
					MessageBox.Show(CfmOps.RM.GetString("msg_CalibrateSuccess"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Information);

					// The record's sensors 1 and 2 are the device's channels 1 and 2.
					if (_cfmChannel.Number == 2)
					{
						_calibrate.CalibrationInfo.LastCalibDate2 = DateTime.Now;
						_calibrate.CalibrationInfo.IsCalibComplete2 = true;
					}
					else
					{
						_calibrate.CalibrationInfo.LastCalibDate1 = DateTime.Now;
						_calibrate.CalibrationInfo.IsCalibComplete1 = true;
					}

					// Now reset the table, so we are ready to scan a new calibration
					OnClearData(null, null);
					MessageBox.Show(CfmOps.RM.GetString("msg_ReadyForCalibSampling"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Information);
					// From here on, captures feed the second pass, which enables the report
					// instead of Calibrate.
					_is2ndPass = true;
				}
				else
				{
					MessageBox.Show(CfmOps.RM.GetString("msg_FailCalUpdate"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				MessageBox.Show(CfmOps.RM.GetString("msg_CalibrateFailed"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}


		/// <summary>
		/// Called by CHUI to clear calibration data on the channel belonging to this form
		/// </summary>
		/// <param name="promptClear">
		/// If true the user is prompted with a confirmation warning, 
		/// if false the clear-calibration-data command is sent to the device without possiblitity of user cancelling
		/// </param>
		/// <returns>True if the user has (accepted prompt AND data was cleared sucessfully) OR prompt is false</returns> 
		public bool PromptToClearCFM(bool promptClear = false)
		{
            if (!promptClear)
            {
                // Without a prompt, only the dialog and the in-memory list are cleared. No clear
                // command goes to the device and the result is always true.
                ClearCalibrationData();
                return true;
            }

			if (CfmMessages.ClearCalibrationConfirm() == DialogResult.Yes)
			{
				string returnedTimestamp;
				// Local data is cleared only after the device confirms, so a failed device clear
				// leaves the table as it was.
				if (_cfmChannel.ClearCFMCalibrationData(out returnedTimestamp))
				{
					CalibrationDate = returnedTimestamp;
					ClearCalibrationData();
					return true;
				}
				// Inform the user of a failure to clear the device's calibration data
				CfmMessages.FailedClearCalibrateData();
			}
			return false;
		}

		/// <summary>
		/// Actually does the clearing
		/// </summary>
		private void ClearCalibrationData()
		{
            // Clear UI
            HighlightRange(true);

		    // The 8 here must match the number of rows added to the lists in the constructor.
		    for (int i = 0; i < 8; i++)
		    {
		        _listPeakForce[i].Text = "";
		        _listCalibValue[i].Text = "";
		        _listCalibValue[i].Enabled = false;
		    }

            // Clear actual peak force label
			_lblPeakActual.Text = "0 " + _sensUnits;

            // Clear current data list of this channel
			_calibrate.CalibrationInfo.CalibrationDataList.RemoveAll(s => s.Channel == _cfmChannel.Number);

		    // Make sure backing list count have 8 entries
		    int rValues = _calibrate.CalibrationInfo.CalibrationDataList.Count;
		    // Padding stops once the whole list reaches 8 entries. Other channels' entries count
		    // toward that total, so this channel can end up with fewer than 8 slots.
		    if (rValues < 8)
		    {
                for (int i = 0; i < (8 - rValues); i++)
                {
                    _calibrate.CalibrationInfo.CalibrationDataList.Add(new Calibrate.Information.CalibrationData());
                }
		    }

            // Reset enabled state and vars
            _cmdCalibrate.Enabled = false;
            _cmdReport.Enabled = false;

            _currentCalibCount = 0;
            _is2ndPass = false;
		}

		private void OnClearData(object sender, EventArgs e)
		{
            // A valid sender means launched by UI button
			PromptToClearCFM(sender != null);
		}

		/// <summary>
		/// So you have a record of what you did
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCreatePdfReport(object sender, EventArgs e)
		{
			var data   = new ReportWrapper();

            // Choose report type
            if (_model.CfmType == CfmType.Cfm1000) data.UnitMode = ReportWrapper.UnitModes.CFM1000;
            else data.UnitMode = ReportWrapper.UnitModes.Unknown;

			// get stored calibration values
			var calList = _calibrate.GetChannelData(_cfmChannel.Number);

			for (var i = 0; i < calList.Count; i++)
			{
                // Extra stored entries beyond the report's capacity are dropped, not wrapped.
                if (i < data.ValuesCFM.Length)
                {
                    data.ValuesCFM[i] = calList[i].CfmPeak;
                    data.ValuesAct[i] = calList[i].DevPeak;
                }
			}

			data.ForceUnitIndex     = 0;
			// `ForceUnitIndex` is fixed at 0, whatever unit is selected.
			data.CreateReportPDF(_calibrate.CalibrationInfo, _cfmChannel.Number, "CFM Calibration Report");
		}

        /// <summary>
        /// Validate text
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            var actBox = sender as TextBox;
            if (actBox != null)
            {
                // The text box's TabIndex is used as the list index. The designer gives
                // `_txtCalData1` to `_txtCalData8` tab indices 0 to 7 in row order, so changing
                // the tab order would change which reset button is shown.
                var ind = actBox.TabIndex;
                _listResetBtn[ind].Visible = (actBox.Text.Length > 0);
            }
        }

        /// <summary>
        /// Click on reset button relating to current value
        /// </summary>
        private void OnResetClick(object sender, EventArgs e)
        {
            var resetBtn = sender as Button;
            if (resetBtn != null)
            {
                // Each reset button's `Tag` holds its zero-based row, from "0" to "7", which must
                // match the order of the lists.
                var index = int.Parse(resetBtn.Tag.ToString());

                // Clearing the text first hides this row's reset button through `OnTextChanged`.
                _listCalibValue[index].Text = "";
                ResetData(index);
            }
        }

        protected override void Dispose(bool disposing)
		{
			// The handler is detached first, so the model no longer calls into a disposed form.
			_model.NewDataResponseArrived -= OnNewDataResponse;

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
            
		}
	}
}
