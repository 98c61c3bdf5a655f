/*
 * Binds the ATR controls to the channel or device settings. LoadValues copies the enabled flag and
 * the two rates into a check box and two three-entry combo boxes. UpdateValues writes them back as
 * bytes, and Export returns label/value rows. LoadValues also keeps the channel's basic-mode flag,
 * which Setup later uses to lock every control except the ATR check box.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;
using Talrenix.Cfm.Library;
using System.Globalization;

namespace Talrenix.Cfm.Controller
{
	public class AtrSettingsController : ControllerBase
	{
		private CheckBox _chkATR;
		private ComboBox _cbCalcRate;
		private ComboBox _cbSampleRate;
		private Label _lblSampleRate;
		private Label _lblCalcRate;

		private bool _basicMode;

		public AtrSettingsController(Control parent) : base(parent) { }

		public override string ToString()
		{
			return CfmOps.RM.GetString("set_AtrSettings");
		}

		public override void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
		{
			try
			{
				if (cs is ChannelSettingsNT)
				{
					_chkATR.Checked = cs.AtrEnabled;
					// Rates of 2 or more all show as index 2, the entry Translate labels Low. A
					// stored rate of 5 loads as Low and is saved back as 2 by UpdateValues.
					_cbCalcRate.SelectedIndex = cs.AtrCalcRate < 2 ? cs.AtrCalcRate : 2;
					_cbSampleRate.SelectedIndex = cs.AtrSampleRate < 2 ? cs.AtrSampleRate : 2;
					_basicMode = cs.BasicModeEnabled;
				}
				// This branch is checked after the channel branch, so when both a
				// ChannelSettingsNT and a DeviceSettings are passed, the device values are the
				// ones shown.
				if (ds is DeviceSettings)
				{
					_chkATR.Checked = ds.AtrEnabled;
					_cbCalcRate.SelectedIndex = ds.AtrCalcRate < 2 ? ds.AtrCalcRate : 2;
					_cbSampleRate.SelectedIndex = ds.AtrSampleRate < 2 ? ds.AtrSampleRate : 2;
				}

			}
			catch(Exception ex)
			{
				TriggerExceptionThrownException(ex);
			}
		}

		protected override void Setup()
		{
			// _basicMode holds whatever LoadValues last read. Before any load it is false, so
			// every control stays enabled.
			foreach (Control ctrl in parent.Controls)
			{
				ctrl.Enabled = !_basicMode;
			}
			_chkATR.Enabled = true;

			// Both combo boxes start at the right edge of the wider label, so labels ending at 90
			// and 110 put both boxes at 110.
			int max = _lblCalcRate.Right;
			if (max < _lblSampleRate.Right)
				max = _lblSampleRate.Right;
			_cbSampleRate.Left = max;
			_cbCalcRate.Left = max;
		}

		protected override void SetLabelTags()
		{
			_chkATR.Tag = "set_ATR_Enabled";
			_lblCalcRate.Tag = "set_ATR_CalculationRate";
			_lblSampleRate.Tag = "set_ATR_SampleRate";
		}

		public override void Translate(ResourceManager resources, CultureInfo culture)
		{
			// Assigns by index, so each combo box must already hold at least three items.
			_cbCalcRate.Items[2] = resources.GetString("set_ATR_Low");
			_cbCalcRate.Items[1] = resources.GetString("set_ATR_Medium");
			_cbCalcRate.Items[0] = resources.GetString("set_ATR_High");

			_cbSampleRate.Items[2] = resources.GetString("set_ATR_Low");
			_cbSampleRate.Items[1] = resources.GetString("set_ATR_Medium");
			_cbSampleRate.Items[0] = resources.GetString("set_ATR_High");
		}

		public override void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
		{
			try
			{
				if (cs is ChannelSettingsNT)
				{
					cs.AtrEnabled = _chkATR.Checked;
					cs.AtrCalcRate = (byte)_cbCalcRate.SelectedIndex;
					cs.AtrSampleRate = (byte)_cbSampleRate.SelectedIndex;
				}
				if(ds is DeviceSettings)
				{
					ds.AtrEnabled = _chkATR.Checked;
					ds.AtrCalcRate = (byte)_cbCalcRate.SelectedIndex;
					ds.AtrSampleRate = (byte)_cbSampleRate.SelectedIndex;
				}
			}
			catch(Exception ex)
			{
				TriggerExceptionThrownException(ex);
			}
		}

		public override string[,] Export()
		{
			string[,] strs = {
								 { _chkATR.Text,		_chkATR.Checked.ToString() },
								 { _lblSampleRate.Text, _cbSampleRate.SelectedItem.ToString() },
								 { _lblCalcRate.Text,	_cbCalcRate.SelectedItem.ToString() }
							 };
			// Both combo boxes need a selection here, since SelectedItem is dereferenced without a
			// null check.
			return strs;
		}
	}
}
