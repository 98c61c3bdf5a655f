/*
 * Binds one numbered output's settings to combo boxes, check boxes and number boxes. LoadValues
 * copies an OutputSettingsNT into the controls and keeps it, UpdateValues writes the controls back
 * into it, and HasChanges reads its Modified flag. The output mode list depends on the device
 * firmware: older firmware uses the OutputMode_OLD values and newer firmware uses OutputMode.
 * _isCFM_Old decides which enum type every later read and write of the mode uses. Choosing a mode
 * turns the chopper controls on or off.
 */
namespace Talrenix.Cfm.Controller
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Reflection;
	using Talrenix.Cfm.Library;
	using Talrenix.Cfm.Protocol;
	using Talrenix.Utilities;

	public class OutputSettingsController : ITranslatable
	{
		private System.Windows.Forms.Label _lblPulseDelay;
		private System.Windows.Forms.Label _lblPulseDuration;
		private System.Windows.Forms.Label _lblChopperStation;
		private System.Windows.Forms.Label _lblOutputMode;
		private System.Windows.Forms.Label _lblAssignedChannel;
		private System.Windows.Forms.Label _lblRelayState;
		private System.Windows.Forms.CheckBox _chkChopInRun;
		private System.Windows.Forms.CheckBox _chkChopInLearn;
		private System.Windows.Forms.CheckBox _chkChopAtStart;
		private System.Windows.Forms.ComboBox _cmbRelayState;
		private System.Windows.Forms.ComboBox _cmbOutputMode;
		private System.Windows.Forms.ComboBox _cmbAssignedChannel;
		private System.Windows.Forms.NumericUpDown _numPulseDelay;
		private System.Windows.Forms.NumericUpDown _numPulseDuration;
		private System.Windows.Forms.NumericUpDown _numChopperStation;
		private Control _parent;
		private int _number;
		private OutputSettingsNT _os;
		/// <summary>
		/// This flag is true when FirmwareVersion starts with neither "2." nor "1.6". For example,
		/// "1.5" counts as old, while "1.6.1" and "2.0" do not.
		/// </summary>
		private bool _isCFM_Old;

		public int Number { get { return _number; } }
		public Control Control { get { return _parent; } }
		public OutputSettingsNT Settings { get { return _os; } }

		public override string ToString()
		{
			return CfmOps.RM.GetString("IO_OS_Title");
		}

		internal void RemoveExcessChannels(int activeChannels)
		{
			if (activeChannels == 1)
			{
				_cmbAssignedChannel.Items.Remove(AssignedChannel.Channel2);
				_cmbAssignedChannel.Items.Remove(AssignedChannel.Channel3);
				_cmbAssignedChannel.Items.Remove(AssignedChannel.AllChannels);
			}
			else if (activeChannels == 2)
			{
				_cmbAssignedChannel.Items.Remove(AssignedChannel.Channel3);
			}
		}

		public OutputSettingsController(Control parent, int number, CfmDeviceModel model)
		{
			ReflectionCache.SetFields(this, parent);
			_parent = parent;
			_number = number;
			EnumKeyReader.ModifyStringDisplay(_cmbAssignedChannel);
			EnumKeyReader.ModifyStringDisplay(_cmbOutputMode);
			EnumKeyReader.ModifyStringDisplay(_cmbRelayState);

			foreach (FieldInfo fi in ReflectionCache.GetEnumFields(typeof(AssignedChannel))) _cmbAssignedChannel.Items.Add(fi.GetValue(null));

			//Fix for CFM 1.6
			_cmbOutputMode.Items.Clear();
			_isCFM_Old = !model.FirmwareVersion.StartsWith("2.") && !model.FirmwareVersion.StartsWith("1.6");
			if (_isCFM_Old)
			{
				foreach (FieldInfo fi in ReflectionCache.GetEnumFields(typeof(OutputMode_OLD))) _cmbOutputMode.Items.Add(fi.GetValue(null));
				// On old firmware with a CFM1000 board, the LearnOutput, DataValidOutput and Ready
				// modes are not offered.
				if (model.IsBoardID_CFM1000)
				{
					_cmbOutputMode.Items.Remove(OutputMode_OLD.LearnOutput);
					_cmbOutputMode.Items.Remove(OutputMode_OLD.DataValidOutput);
					_cmbOutputMode.Items.Remove(OutputMode_OLD.Ready);
				}
			}
			else
			{
				foreach (FieldInfo fi in ReflectionCache.GetEnumFields(typeof(OutputMode))) _cmbOutputMode.Items.Add(fi.GetValue(null));
			}

			foreach (FieldInfo fi in ReflectionCache.GetEnumFields(typeof(RelayState))) _cmbRelayState.Items.Add(fi.GetValue(null));

			_cmbOutputMode.SelectedIndexChanged += this.OnOutputModeChanged;

			// Sets the number box ranges: station 0..9, pulse delay and duration 0..1500.
			// LoadValues clamps incoming delay and duration to these ranges, but assigns the
			// station directly.
			_numChopperStation.Minimum = 0;
			_numChopperStation.Maximum = 9;
			_numPulseDuration.Minimum = 0;
			_numPulseDuration.Maximum = 1500;
			_numPulseDelay.Minimum = 0;
			_numPulseDelay.Maximum = 1500;
			_chkChopAtStart.Visible = false;
			_chkChopInLearn.Tag = "set_MI_ChopLearn";
			_chkChopInRun.Tag = "set_MI_ChopRun";
			_lblAssignedChannel.Tag = "IO_IS_AssignedChannel";
			_lblChopperStation.Tag = "IO_OS_ChopperStation";
			_lblOutputMode.Tag = "IO_OS_OutputMode";
			_lblPulseDelay.Tag = "IO_OS_PulseDelay";
			_lblPulseDuration.Tag = "IO_OS_PulseDuration";
			_lblRelayState.Tag = "IO_OS_RelayState";
			this.Translate(CfmOps.RM, ResourceManager.CultureInfo);
		}

		/// <summary>
		/// The station box, its label and the two chop check boxes are enabled only while Chopper
		/// is the chosen mode. The cast uses the enum type that matches this firmware's list.
		/// </summary>
		private void OnOutputModeChanged(object sender, System.EventArgs e)
		{
			bool enabled;
			if (_isCFM_Old)
				enabled = OutputMode_OLD.Chopper == (OutputMode_OLD)_cmbOutputMode.SelectedItem;
			else
				enabled = OutputMode.Chopper == (OutputMode)_cmbOutputMode.SelectedItem;
			_chkChopInLearn.Enabled = enabled;
			_chkChopInRun.Enabled = enabled;
			_lblChopperStation.Enabled = enabled;
			_numChopperStation.Enabled = enabled;
		}

		public void LoadValues(OutputSettingsNT os)
		{
			if (_parent.InvokeRequired)
			{
				_parent.Invoke(new Action<OutputSettingsNT>(LoadValues), os);
				return;
			}
			try
			{
				_os = os;
				_cmbAssignedChannel.SelectedItem = os.AssignedChannel;
				_chkChopInLearn.Checked = os.ChopInLearn;
				_chkChopInRun.Checked = os.ChopInRun;
				_numChopperStation.Value = os.ChopperStation;
				// On old firmware the mode is converted through its ushort value to
				// OutputMode_OLD, because the list holds boxed OutputMode_OLD values and a boxed
				// OutputMode never equals any of them. For example, a Mode with numeric value 2
				// selects the OutputMode_OLD item whose value is 2.
				if (_isCFM_Old)
				{
					var oldvalue = (ushort)os.Mode;
					_cmbOutputMode.SelectedItem = (OutputMode_OLD)oldvalue;
				}
				else
				{
					_cmbOutputMode.SelectedItem = os.Mode;
				}
				_cmbRelayState.SelectedItem = os.RelayState;
				// The delay and duration are clamped into 0..1500, so a delay of 2000 shows as
				// 1500.
				SetValue(_numPulseDelay, os.PulseDelay);
				SetValue(_numPulseDuration, os.PulseDuration);
			}
			catch { }
		}

		public static void SetValue(NumericUpDown numericCtrl, decimal value)
		{
			if (value > numericCtrl.Maximum)
				numericCtrl.Value = numericCtrl.Maximum;
			else if (value < numericCtrl.Minimum)
				numericCtrl.Value = numericCtrl.Minimum;
			else
				numericCtrl.Value = value;
		}

		public void UpdateValues()
		{
			try
			{
				// Empty selections are first set to the enum's value 0, because unboxing a null
				// SelectedItem into an enum would throw.
				if (_cmbAssignedChannel.SelectedItem == null) _cmbAssignedChannel.SelectedItem = (Protocol.AssignedChannel)0;
				if (_cmbOutputMode.SelectedItem == null) _cmbOutputMode.SelectedItem = _isCFM_Old ? (object)(OutputMode_OLD)0 : (Protocol.OutputMode)0;
				if (_cmbRelayState.SelectedItem == null) _cmbRelayState.SelectedItem = (Protocol.RelayState)0;

				_os.AssignedChannel = (AssignedChannel)_cmbAssignedChannel.SelectedItem;
				_os.ChopInLearn = _chkChopInLearn.Checked;
				_os.ChopInRun = _chkChopInRun.Checked;
				// The station box maximum of 9 keeps this byte cast in range.
				_os.ChopperStation = (byte)_numChopperStation.Value;
				_os.Mode = (OutputMode)_cmbOutputMode.SelectedItem;
				_os.Number = _number;
				_os.PulseDelay = (uint)_numPulseDelay.Value;
				_os.PulseDuration = (uint)_numPulseDuration.Value;
				_os.RelayState = (RelayState)_cmbRelayState.SelectedItem;
			}
			catch { }
		}

		public bool HasChanges { get { return _os.Modified; } }

		public string[,] Export()
		{
			// Builds an 8x2 table in which each row pairs a label or check box caption with its
			// shown value. Check box values appear as "True" or "False".
			string[,] list = new string[8, 2];
			list[0, 0] = _lblOutputMode.Text;
			list[0, 1] = _cmbOutputMode.SelectedItem.ToString();
			list[1, 0] = _lblAssignedChannel.Text;
			list[1, 1] = _cmbAssignedChannel.SelectedItem.ToString();
			list[2, 0] = _lblPulseDelay.Text;
			list[2, 1] = _numPulseDelay.Value.ToString();
			list[3, 0] = _lblPulseDuration.Text;
			list[3, 1] = _numPulseDuration.Value.ToString();
			list[4, 0] = _lblRelayState.Text;
			list[4, 1] = _cmbRelayState.SelectedItem.ToString();
			list[5, 0] = _lblChopperStation.Text;
			list[5, 1] = _numChopperStation.Value.ToString();
			list[6, 0] = _chkChopInRun.Text;
			list[6, 1] = _chkChopInRun.Checked.ToString();
			list[7, 0] = _chkChopInLearn.Text;
			list[7, 1] = _chkChopInLearn.Checked.ToString();
			return list;
		}

		#region ITranslatable Members

		public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture)
		{
			ControllerBase.TranslateLabels(resources, this);
		}

		#endregion
	}
}
