/*
 * Hosts the per-input, per-output and per-channel setting views of one device, together with the
 * device-wide learn options. Parse takes the controllers, indexes them by number in three
 * dictionaries, lists those numbers in three list boxes and stores the device settings. Selecting
 * a number docks the matching controller's control into its panel. LoadValues pushes device
 * responses into the matching controllers, and GetChanges pulls the edits back out into a caller's
 * list. Parse must run before LoadValues and GetChanges, which rely on the dictionaries and on _ds
 * that it fills.
 */
namespace Talrenix.Cfm.Controller
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using Talrenix.Cfm;
	using Talrenix.Cfm.Library;
	using Talrenix.Cfm.Protocol;
	using Talrenix.Utilities;

	public class InterfaceController : ITranslatable
	{
		private System.Windows.Forms.Panel _pnlInputs;
		private System.Windows.Forms.Panel _pnlOutputs;
		private System.Windows.Forms.Panel _pnlInterfaces;
		private System.Windows.Forms.ListBox _lstOutputs;
		private System.Windows.Forms.ListBox _lstInputs;
		private System.Windows.Forms.ListBox _lstInterfaces;
		private System.Windows.Forms.CheckBox _chkStopAfterLearn;
		private System.Windows.Forms.CheckBox _chkKeyToLearn;
		private System.Windows.Forms.GroupBox _grpInterface;
		private System.Windows.Forms.GroupBox _grpInputs;
		private System.Windows.Forms.GroupBox _grpOutputs;
		private System.Windows.Forms.Label _lblLearnTimeout;
		private System.Windows.Forms.NumericUpDown _numLearnTimeout;
		private System.Windows.Forms.CheckBox _chkLearnTimeout;
		private System.Windows.Forms.GroupBox _grpLearn;
		private Control _parent;
		/// <summary>
		/// Each dictionary is keyed by controller Number. The same keys are the items of the
		/// matching list box, and the selection handlers use them to look up the controller.
		/// </summary>
		private readonly Dictionary<int, OutputSettingsController> _outputs = new Dictionary<int, OutputSettingsController>();
		private readonly Dictionary<int, InputSettingsController> _inputs = new Dictionary<int, InputSettingsController>();
		private readonly Dictionary<ushort, ChannelInterfaceController> _interfaces = new Dictionary<ushort, ChannelInterfaceController>();

		public IEnumerable<OutputSettingsController> OutputControllers { get { return _outputs.Values; } }
		public IEnumerable<InputSettingsController> InputControllers { get { return _inputs.Values; } }
		public IEnumerable<ChannelInterfaceController> InterfaceControllers { get { return _interfaces.Values; } }

		private IDeviceSettings _ds;

		public Control Control { get { return _parent; } }

		public IList<Control> GetControls()
		{
			// The array is sized to the three dictionaries together and filled with outputs first,
			// then inputs, then channel interfaces.
			var list = new Control[_outputs.Count + _inputs.Count + _interfaces.Count];
			int count = 0;
			foreach (var controller in _outputs.Values) list[count++] = controller.Control;
			foreach (var controller in _inputs.Values) list[count++] = controller.Control;
			foreach (var controller in _interfaces.Values) list[count++] = controller.Control;
			return list;
		}

		#region CFM1000
		/// <summary>
		/// Passing true hides the input, output and interface groups and shows only the learn
		/// group; passing false does the reverse. In both cases the learn group moves to the inputs
		/// group's position and is anchored top-left.
		/// </summary>
		public void ShowForCFM1000(bool show = true)
		{
			_grpInputs.Visible = !show;
			_grpInterface.Visible = !show;
			_grpOutputs.Visible = !show;
			_grpLearn.Visible = show;
			_grpLearn.Location = _grpInputs.Location;
			_grpLearn.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		}
		#endregion //CFM1000

		public void OnFontsChanged()
		{
			// Setting index 0 raises SelectedIndexChanged when the index actually changes, which
			// re-docks the first controller's control in that panel.
			if (_lstInputs.Items.Count > 0)
				_lstInputs.SelectedIndex = 0;
			if (_lstOutputs.Items.Count > 0)
				_lstOutputs.SelectedIndex = 0;
			if (_lstInterfaces.Items.Count > 0)
				_lstInterfaces.SelectedIndex = 0;
		}

		#region Interface Events

		public InterfaceController(Control parent)
		{
			ReflectionCache.SetFields(this, parent);
			_parent = parent;

			_lstInputs.SelectedIndexChanged += this.OnSelectedInputChanged;
			_lstOutputs.SelectedIndexChanged += this.OnSelectedOutputChanged;
			_lstInterfaces.SelectedIndexChanged += this.OnSelectedInterfacesChanged;

			_chkKeyToLearn.Visible = false;
			_chkStopAfterLearn.Visible = false;

			_chkKeyToLearn.Tag = "IO_KeyToLearn";
			_chkStopAfterLearn.Tag = "IO_StopAfterLearn";

			_chkLearnTimeout.Tag = "IO_EnableLearnTimeout";
			_lblLearnTimeout.Tag = "IO_LearnTimeout";
			// The value is set while the control's default range still applies. The new minimum
			// then equals that value, so the range becomes 30 to 300, starting at 30.
			_numLearnTimeout.Value = 30;
			_numLearnTimeout.Minimum = 30;
			_numLearnTimeout.Maximum = 300;
			_chkLearnTimeout.CheckedChanged += this.OnLearnTimeout_CheckedChanged;
			this.Translate(CfmOps.RM, ResourceManager.CultureInfo);
		}

		private void OnLearnTimeout_CheckedChanged(object sender, System.EventArgs e)
		{
			var checkBox = sender as CheckBox;
			if (checkBox != null)
			{
				// The timeout number box is editable only while the enable box is checked.
				_numLearnTimeout.Enabled = checkBox.Checked;
			}
		}

		private void OnSelectedInterfacesChanged(object sender, System.EventArgs e)
		{
			// The list items are the ushort keys added in Parse, so the unboxing cast must use
			// ushort. The control is then moved into the panel and raised above the one shown
			// before.
			ushort number = (ushort) _lstInterfaces.SelectedItem;
			Control control = _interfaces[number].Control;
			control.Parent = _pnlInterfaces;
			control.BringToFront();
		}

		private void OnSelectedOutputChanged(object sender, System.EventArgs e)
		{
			int number = (int) _lstOutputs.SelectedItem;
			Control control = _outputs[number].Control;
			control.Parent = _pnlOutputs;
			control.BringToFront();
		}

		private void OnSelectedInputChanged(object sender, System.EventArgs e)
		{
			int number = (int) _lstInputs.SelectedItem;
			Control control = _inputs[number].Control;
			control.Parent = _pnlInputs;
			control.BringToFront();
		}
		#endregion // Interface Events

		/// <summary>
		/// Rebuilds all three lists and dictionaries from scratch. A repeated Number adds a second
		/// list entry, while the dictionary keeps only the last controller with that number.
		/// </summary>
		public void Parse(IList<InputSettingsController> inputs, IList<OutputSettingsController> outputs, IList<ChannelInterfaceController> channels, IDeviceSettings ds)
		{
			_lstOutputs.Items.Clear();
			_outputs.Clear();
			foreach (OutputSettingsController os in outputs)
			{
				os.Control.Dock = DockStyle.Fill;
				_lstOutputs.Items.Add(os.Number);
				_outputs[os.Number] = os;
				// The channel count decides which assigned-channel choices each output and input
				// keeps; for example, one channel drops Channel2, Channel3 and AllChannels.
				os.RemoveExcessChannels(channels.Count);
			}
			_lstInputs.Items.Clear();
			_inputs.Clear();
			foreach (InputSettingsController iss in inputs)
			{
				iss.Control.Dock = DockStyle.Fill;
				_lstInputs.Items.Add(iss.Number);
				_inputs[iss.Number] = iss;
				iss.RemoveExcessChannels(channels.Count);
			}
			_lstInterfaces.Items.Clear();
			_interfaces.Clear();
			foreach (ChannelInterfaceController ci in channels)
			{
				ci.Control.Dock = DockStyle.Fill;
				_lstInterfaces.Items.Add(ci.Number);
				_interfaces[ci.Number] = ci;
			}
			_ds = ds;
			_chkStopAfterLearn.Checked = ds.StopAfterLearn;
			_chkKeyToLearn.Checked = ds.KeyToLearn;
			_chkLearnTimeout.Checked = ds.LearnTimeoutEnable != 0;
			// The stored timeout is clamped into 30..300, so a stored 10 shows as 30 and a stored
			// 600 shows as 300.
			SetValue(_numLearnTimeout, ds.LearnTimeout);

			// A stored timeout of 65535 locks both timeout controls, and GetChanges then leaves
			// that value untouched.
			_chkLearnTimeout.Enabled = ds.LearnTimeout != 65535;
			_numLearnTimeout.Enabled = ds.LearnTimeout != 65535;
		}

		/// <summary>
		/// Clamps the value into the control's Minimum..Maximum before assigning it, because
		/// assigning an out-of-range Value to a NumericUpDown throws.
		/// </summary>
		public static void SetValue(NumericUpDown numericCtrl, decimal value)
		{
			if (value > numericCtrl.Maximum)
				numericCtrl.Value = numericCtrl.Maximum;
			else if (value < numericCtrl.Minimum)
				numericCtrl.Value = numericCtrl.Minimum;
			else
				numericCtrl.Value = value;
		}

		/// <summary>
		/// Appends settings objects in the order inputs, outputs, channel interfaces, then device
		/// settings. isModifiedByFile adds inputs, outputs and device settings even when they are
		/// unchanged. isCfgDiabled skips the first three groups, so only the device settings are
		/// gathered.
		/// </summary>
		public void GetChanges(IList<ISettings> list, bool isModifiedByFile, bool isCfgDiabled)
		{
			if (!isCfgDiabled)
				foreach (var controller in _inputs.Values)
				{
					// UpdateValues must run before HasChanges so that the current selections are
					// written into the settings object first.
					controller.UpdateValues();
					if (controller.HasChanges || isModifiedByFile)
						list.Add(controller.Settings);
				}
			if (!isCfgDiabled)
				foreach (var controller in _outputs.Values)
				{
					controller.UpdateValues();
					if (controller.HasChanges || isModifiedByFile)
						list.Add(controller.Settings);
				}
			if (!isCfgDiabled)
				foreach (var controller in _interfaces.Values)
				{
					// Searches the list for a channel settings object with the same Channel,
					// including any object the caller put there. The match, or null if there is
					// none, is handed to the channel controller.
					IChannelSettings settings = null;
					foreach (ISettings s in list)
					{
						var candidate = s as IChannelSettings;
						if (candidate != null && candidate.Channel == controller.Settings.Channel)
						{
							settings = candidate;
							break;
						}
					}
					controller.UpdateValues(settings);
					if (controller.HasChanges)
					{
						if (settings != null)
							settings = controller.Settings;
						else
							list.Add(controller.Settings);
					}
				}
			_ds.StopAfterLearn = _chkStopAfterLearn.Checked;
			_ds.KeyToLearn = _chkKeyToLearn.Checked;
			// The enable flag is stored as a byte: 1 when checked, 0 otherwise.
			_ds.LearnTimeoutEnable = (byte)(_chkLearnTimeout.Checked ? 1 : 0);
			// A stored 65535 is kept as it is; any other stored value is replaced by the number
			// box value.
			if (_ds.LearnTimeout != 65535)
				_ds.LearnTimeout = (uint)_numLearnTimeout.Value;
			if (_ds.Modified || isModifiedByFile)
				list.Add(_ds);
		}

		/// <summary>
		/// Pushes device responses into the controllers by their Number or Channel. Entries whose
		/// key Parse did not register are ignored, null outputs and channels are skipped, and each
		/// of the three lists is handled in its own try block.
		/// </summary>
		public void LoadValues(IList<InputSettingsResponse> inputs, IList<OutputSettingsResponse> outputs, IList<IChannelSettings> channels)
		{
			if (inputs != null)
				try
				{
					foreach (var input in inputs)
					{
						if (_inputs.ContainsKey(input.Settings.Number))
							_inputs[input.Settings.Number].LoadValues(input.Settings);
					}
				}
				catch { }
			if (outputs != null)
				try
				{
					foreach (var output in outputs)
					{
						if (output != null && _outputs.ContainsKey(output.Settings.Number))
							_outputs[output.Settings.Number].LoadValues(output.Settings);
					}
				}
				catch { }
			if (channels != null)
				try
				{
					foreach (var channel in channels)
					{
						if (channel != null && _interfaces.ContainsKey(channel.Channel))
						{
							_interfaces[channel.Channel].LoadValues(channel);
							channel.ResetModified();
						}
					}
				}
				catch { }
		}

		#region ITranslatable Members

		public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture)
		{
			// Group titles come from fixed resource keys. The Tag-keyed labels are translated
			// next, and then every child controller translates its own controls.
			_grpInputs.Text = resources.GetString("IO_IS_Title");
			_grpInterface.Text = resources.GetString("IO_CI_Title");
			_grpOutputs.Text = resources.GetString("IO_OS_Title");
			_grpLearn.Text = resources.GetString("IO_InputTypeLearn");
			_lblLearnTimeout.Text = resources.GetString("IO_LearnTimeout");
			_chkLearnTimeout.Text = resources.GetString("IO_LearnTimeoutEnable");
			ControllerBase.TranslateLabels(resources, this);
			foreach (var controller in _inputs.Values) controller.Translate(resources, culture);
			foreach (var controller in _outputs.Values) controller.Translate(resources, culture);
			foreach (var controller in _interfaces.Values) controller.Translate(resources, culture);
		}

		#endregion // ITranslatable Members
	}
}
