/*
 * Maps the channel's basic-mode flag onto a pair of radio buttons. LoadValues checks one and
 * clears the other, UpdateValues writes the choice back, and Export reports it as a single row.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Talrenix.Utilities;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Controller
{
	public class BasicAdvancedController : ControllerBase
	{
		private RadioButton _rdoBasic;
		private RadioButton _rdoAdvanced;

		public BasicAdvancedController(Control parent) : base (parent){ }

		public override string ToString()
		{
			return CfmOps.RM.GetString("set_BasicAdvanced");
		}

		public override void LoadValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
		{
			try
			{
				if( cs is ChannelSettings || cs is ChannelSettingsNT)
				{
					_rdoBasic.Checked = cs.BasicModeEnabled;
					_rdoAdvanced.Checked = !_rdoBasic.Checked;
				}
			}
			catch(Exception ex)
			{
				TriggerExceptionThrownException(ex);
			}
		}

		protected override void SetLabelTags()
		{
			_rdoAdvanced.Tag = "set_BA_AdvancedMode";
			_rdoBasic.Tag = "set_BA_BasicMode";
		}

		public override void UpdateValues(IChannelSettings cs, HardwareSettings hs, IDeviceSettings ds)
		{
			try
			{
				if (cs is ChannelSettings || cs is ChannelSettingsNT)
				{
					// This must run before the next line, because comparing after BasicModeEnabled
					// is overwritten would always give false. It is true only when the user
					// switched between basic and advanced.
					cs.BasicAdvModeChanged = cs.BasicModeEnabled != _rdoBasic.Checked;
					cs.BasicModeEnabled = _rdoBasic.Checked;
				}
			}
			catch(Exception ex)
			{
				TriggerExceptionThrownException(ex);
			}
		}
		
		public override string[,] Export()
		{
			string[,] strs = { { _rdoBasic.Text,   _rdoBasic.Checked.ToString() } };
            return strs;
        }
	}
}
