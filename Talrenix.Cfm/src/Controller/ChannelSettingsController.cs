/*
 * Edits a channel's enabled flag, sensor range, and sensor units or mode. Setup fills the units
 * combo box for the device type and, for Cfm2100, a separate range-unit combo box. LoadValues and
 * UpdateValues then move values between these controls and the settings object, and Export returns
 * label/value rows. The chosen range unit is not written into the settings. It is kept in
 * RangeUnits, which the combo box's selection handler and UpdateValues update and LoadValues
 * restores.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Controller
{
	public class ChannelSettingsController : ControllerBase
	{
		private Label _lblNotAvaliable;
		private Label _lblRangeUnit = new Label();
		private Label _lblUnits;
		private Label _lblRange;
		private ComboBox _cbUnits;
		private ComboBox _cbRangeUnits = new ComboBox();
		private NumericUpDown _numRange;
		private CheckBox _chkEnabled;

		public string RangeUnits { get; set; } 

		public ChannelSettingsController(Control parent) : base(parent)
		{
			// Sensor range is limited to 250 through 25000. UpdateValues casts the value to uint.
			_numRange.Minimum = 250;
			_numRange.Maximum = 25000;
			EnumKeyReader.ModifyStringDisplay(_cbUnits);
            _cbRangeUnits.SelectedIndexChanged += new EventHandler(OnSelectedUnitsChanged);
            RangeUnits = "";
		}
        void OnSelectedUnitsChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                // Index -1 means nothing is selected, and RangeUnits then keeps its previous
                // value.
                if (cb.SelectedIndex != -1)
                    RangeUnits = cb.SelectedItem.ToString();
            }
        }

		public override string ToString()
		{
			return CfmOps.RM.GetString("set_ChannelSettings");
		}

		public override void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
		{
			try
			{
                if (cs is ChannelSettingsNT)
                {
					// UnselectedSensor hides the combo box behind the not-available label and
					// clears its selection. With SelectedItem null, UpdateValues then leaves
					// SensorMode unchanged.
					_cbUnits.Visible = cs.SensorMode != Talrenix.Cfm.Protocol.SensorMode.UnselectedSensor;
					_lblNotAvaliable.Visible = cs.SensorMode == Talrenix.Cfm.Protocol.SensorMode.UnselectedSensor;
					if (cs.SensorMode != SensorMode.UnselectedSensor)
						_cbUnits.SelectedItem = cs.SensorMode;
					else
						_cbUnits.SelectedIndex = -1;
                    _cbRangeUnits.SelectedItem = RangeUnits;
                }
				else
					_cbUnits.SelectedItem = cs.SensorUnits;
				_chkEnabled.Checked = cs.Enabled;
				ControllerBase.SetValue(_numRange, cs.SensorRange);
			}
			catch(Exception ex)
			{
				TriggerExceptionThrownException(ex);
			}
		}

		protected override void SetLabelTags()
		{
			_chkEnabled.Tag		= "set_ATR_Enabled";
			_lblRange.Tag		= "set_CS_SensorRange";
			_lblNotAvaliable.Tag = "set_NotAvailable";
		}

		protected override void Setup(CfmType type)
		{
			_cbUnits.Items.Clear();
            _cbRangeUnits.Items.Clear();
			// Types other than the three listed leave both lists empty.
			switch(type)
			{
				case CfmType.Cfm4000:
				case CfmType.Cfm2000:
					_lblRangeUnit.Visible = true;
                    _cbRangeUnits.Visible = false;
					_lblUnits.Text = CfmOps.RM.GetString("set_CS_SensorUnits");
					foreach(FieldInfo fi in ReflectionCache.GetEnumFields(typeof(SensorUnits)))
						_cbUnits.Items.Add(fi.GetValue(null));
					break;
				case CfmType.Cfm2100:
					_lblRangeUnit.Visible = false;
					_cbRangeUnits.Visible = true;
					_cbRangeUnits.Items.Add("LB");
					_cbRangeUnits.Items.Add("KG");
                    // uStrn is offered only when IsBoardID_CFM1000 is true, and it sits between KG
                    // and N.
                    if (IsBoardID_CFM1000)
                        _cbRangeUnits.Items.Add("uStrn");
					_cbRangeUnits.Items.Add("N");
					_lblUnits.Text = CfmOps.RM.GetString("set_CS_SensorMode");
					foreach(FieldInfo fi in ReflectionCache.GetEnumFields(typeof(SensorMode)))
						_cbUnits.Items.Add(fi.GetValue(null));
					break;
			}
		}

		public override void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
		{
			try
			{
				cs.Enabled = _chkEnabled.Checked;
				cs.SensorRange = (uint)_numRange.Value;
				if(_cbUnits.SelectedItem != null)
				{
					// The cast follows the settings type, so the list Setup filled must match it:
					// SensorUnits items for ChannelSettings, SensorMode items otherwise. A
					// mismatch throws and lands in the catch.
					if(cs is ChannelSettings)
						cs.SensorUnits = (SensorUnits)_cbUnits.SelectedItem;
					else
						cs.SensorMode = (SensorMode)_cbUnits.SelectedItem;
				}
				// A hidden range-unit box, as on Cfm4000 and Cfm2000, leaves RangeUnits untouched.
				if(_cbRangeUnits.Visible && _cbRangeUnits.SelectedItem != null)
                    RangeUnits = _cbRangeUnits.SelectedItem.ToString();
			}
			catch(Exception ex)
			{
				TriggerExceptionThrownException(ex);
			}
		}

		public override string[,] Export()
		{
			string[,] str =
				{
					{ _chkEnabled.Text,	_chkEnabled.Checked.ToString() },
					{ _lblUnits.Text,	_cbUnits.SelectedItem == null ? "" : _cbUnits.SelectedItem.ToString() },
					{ _lblRange.Text,	_numRange.Value.ToString() }
				};
			return str;
		}
	}
}
