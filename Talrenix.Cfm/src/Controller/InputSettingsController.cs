/*
 * Binds one numbered input's settings to three combo boxes and copies them both ways. LoadValues
 * pushes an InputSettingsNT into the boxes and keeps a reference to it, UpdateValues writes the
 * selections back into that same object, and HasChanges reads its Modified flag. The constructor
 * fills the boxes from the AssignedChannel, InputType and InputEdge enum fields, and
 * RemoveExcessChannels can later drop channel choices. LoadValues must come before UpdateValues or
 * HasChanges, since both use the object it stores.
 */
namespace Talrenix.Cfm.Controller
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Reflection;

	using Talrenix.Utilities;
	using Talrenix.Cfm.Library;
	using Talrenix.Cfm.Protocol;

	public class InputSettingsController : ITranslatable
	{
		System.Windows.Forms.ComboBox _cmbAssignedChannel;
		System.Windows.Forms.ComboBox _cmbInputType;
		System.Windows.Forms.ComboBox _cmbInputEdge;
		System.Windows.Forms.Label _lblAssignedChannel;
		System.Windows.Forms.Label _lblInputType;
		System.Windows.Forms.Label _lblInputEdge;
		private Control _parent;
		private int _number;
		private InputSettingsNT _is;

		public int Number { get { return _number; } }
		public Control Control { get { return _parent; } }
		public InputSettingsNT Settings { get { return _is; } }

		public override string ToString()
		{
			return CfmOps.RM.GetString("IO_IS_Title");
		}

		/// <summary>
		/// Trims the channel choices to the device's channel count. A count of 1 removes Channel2,
		/// Channel3 and AllChannels, a count of 2 removes only Channel3, and any other count keeps
		/// every choice.
		/// </summary>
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

		public InputSettingsController(Control parent, int number)
		{
			// Runs first, because the control fields are used on the lines right after it.
			ReflectionCache.SetFields(this, parent);
			_parent = parent;
			_number = number;
			EnumKeyReader.ModifyStringDisplay(_cmbAssignedChannel);
			EnumKeyReader.ModifyStringDisplay(_cmbInputType);
			EnumKeyReader.ModifyStringDisplay(_cmbInputEdge);

			// Each item is a boxed enum value, so a later SelectedItem assignment matches only a
			// value of the same enum type.
			foreach (FieldInfo fi in ReflectionCache.GetEnumFields(typeof(AssignedChannel))) _cmbAssignedChannel.Items.Add(fi.GetValue(null));
			foreach (FieldInfo fi in ReflectionCache.GetEnumFields(typeof(InputType))) _cmbInputType.Items.Add(fi.GetValue(null));
			foreach (FieldInfo fi in ReflectionCache.GetEnumFields(typeof(InputEdge))) _cmbInputEdge.Items.Add(fi.GetValue(null));

			_lblAssignedChannel.Tag = "IO_IS_AssignedChannel";
			_lblInputEdge.Tag = "IO_IS_InputEdge";
			_lblInputType.Tag = "IO_IS_InputType";

			this.Translate(CfmOps.RM, ResourceManager.CultureInfo);
		}

		public void LoadValues(InputSettingsNT ins)
		{
			// When called off the UI thread, the method re-invokes itself on the parent's thread
			// and returns, so the body below runs only on the UI thread.
			if (_parent.InvokeRequired)
			{
				_parent.Invoke(new Action<InputSettingsNT>(LoadValues), ins);
				return;
			}
			try
			{
				_is = ins;
				_cmbAssignedChannel.SelectedItem = ins.AssignedChannel;
				// If the assignment above leaves nothing selected, NoChannels is selected instead.
				if (_cmbAssignedChannel.SelectedItem == null)
				{
					_cmbAssignedChannel.SelectedItem = AssignedChannel.NoChannels;
				}
				_cmbInputType.SelectedItem = ins.Type;
				_cmbInputEdge.SelectedItem = ins.InputEdge;
			}
			catch { }
		}

		public void UpdateValues()
		{
			try
			{
				_is.AssignedChannel = (AssignedChannel)_cmbAssignedChannel.SelectedItem;
				_is.Type = (InputType)_cmbInputType.SelectedItem;
				// The number comes from this controller rather than from the loaded settings, so
				// the written object carries this input's number.
				_is.Number = _number;
				_is.InputEdge = (InputEdge)_cmbInputEdge.SelectedItem;
			}
			catch { }
		}

		public bool HasChanges { get { return _is.Modified; } }

		public string[,] Export()
		{
			// Builds a 3x2 table in which each row pairs a label's text with the selected item's
			// text, in the order type, channel, edge.
			return new string[,] { 
				{_lblInputType.Text, _cmbInputType.SelectedItem.ToString()}, 
				{_lblAssignedChannel.Text, _cmbAssignedChannel.SelectedItem.ToString()}, 
				{_lblInputEdge.Text, _cmbInputEdge.SelectedItem.ToString()} };
		}

		#region ITranslatable Members

		public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture)
		{
			ControllerBase.TranslateLabels(resources, this);
		}

		#endregion
	}
}
