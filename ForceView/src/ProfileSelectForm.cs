/*
 * Lets the user pick a profile or settings file for one channel and writes its channel settings to
 * the device. The constructor lists the saved profile folder; picking a list entry sets _path
 * through the parallel _paths list. OK, a double-click, or a file chosen with Browse then loads
 * that file, rejects settings of the wrong device type, and writes the rest. Listing a folder also
 * stores it as the registry profile path.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using RM = Talrenix.Utilities.ResourceManager;

namespace ForceView
{
	public partial class ProfileSelectForm : Form
	{
		private static RM RM = RM.Singleton;

		private CfmDeviceModel _model;
		private CfmChannel _channel;

		private string _path;
		private string _profileFolder;

		public string GetProfilePath()
		{
			return _path;
		}

		public string GetProfileFolderDefault()
		{
			return _profileFolder;
		}

		public string GetProfileFileTitle()
		{
			return Path.GetFileNameWithoutExtension(_path);
		}

		/// <summary>
		/// Holds full paths in the same order as the list box items, so a list index maps straight
		/// to a path.
		/// </summary>
		System.Collections.Generic.List<string> _paths = new System.Collections.Generic.List<string>();
		public ProfileSelectForm(CfmChannel channel)
		{
			InitializeComponent();
			_channel = channel;
			_model = channel.CfmModel;

			SetFolderPath(Program.Settings.ProfileFolder);

			Translate(RM, RM.CultureInfo);
		}

		public void SetFolderPath(string dirpath)
		{
			_lstdir.Items.Clear();
			_paths.Clear();
			if (Directory.Exists(dirpath))
			{
				var files = Directory.GetFiles(dirpath);
				foreach (var file in files)
				{
					// Checked first because any name containing ".profiles" also contains
					// ".profile" and would otherwise be listed.
					if (file.Contains(".profiles"))
					{
						continue;
					}

					if (file.Contains(".settings") ||
						file.Contains(".profile"))
					{
						_paths.Add(file);
						_lstdir.Items.Add(DeviceForm.GetFilename(file));
					}
				}

				// The folder is saved and shown only when it exists; a missing folder leaves the
				// list empty and the old folder in place.
				_model.Registry.ProfilePath = dirpath;
				_model.Registry.Save();
				_profileFolder = dirpath;
				_txtdir.Text = dirpath;
			}
		}

		private void OnListBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing the list or the selection gives index -1, which leaves _path unchanged.
			if (_lstdir.SelectedIndex >= 0)
				_path = _paths[_lstdir.SelectedIndex];
		}

		private void OnBrowseFolder(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				if (dlg.ShowDialog() == DialogResult.OK)
					SetFolderPath(dlg.SelectedPath);
			}
		}

		private void OnBrowseFile(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "Profile/Configuration File|*.profile;*.settings";
				dlg.InitialDirectory = Program.Settings.ProfileFolder;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					_path = dlg.FileName;
					// Clearing the selection fires the index-change handler with -1, so the path
					// just set from the dialog is kept.
					_lstdir.SelectedItem = null;
					OnOK(null, null);
				}
			}
		}

		private void OnOK(object sender, EventArgs e)
		{
			try
			{
				string s = Program.RM.GetString("PF_Profiler");
				string msg = Program.RM.GetString("msg_LoadProfilePrompt");
				msg = $"{msg} {_channel.Number}";
				if (MessageBox.Show(msg, s, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
					return;

				IChannelSettings profile = null;
				IDeviceSettings device = null;

				if (_path.Contains(".settings"))
				{
					ICurveResponse dcs;
					HardwareSettings hs;
					string model;
					CfmFiles.LoadSettings(_path, (ushort)_channel.Number, out model, out dcs, out profile, out hs, out device);
				}
				if (_path.Contains(".profile"))
				{
					CfmFiles.LoadSettings(_path, (ushort)_channel.Number, out profile);
				}

				// HT devices need ChannelSettingsNT and other types need ChannelSettings. A null
				// profile matches neither test, so it reaches the null check below.
				if ((profile is ChannelSettings && _model.CfmType == CfmType.HT) ||
					(profile is ChannelSettingsNT && _model.CfmType != CfmType.HT))
				{
					CfmMessages.WrongTypeSettings();
					return;
				}

				if (profile == null)
					return;

				bool result;

				this.Cursor = Cursors.WaitCursor;
				if (_model.CfmType == CfmType.HT)
				{
					result = _model.WriteNTProfile(_channel.Number, profile as ChannelSettingsNT);
				}
				else
				{
					result = _model.Write(profile);
				}

				this.Cursor = Cursors.Default;
				// Setting DialogResult closes the modal form. The outcome message is queued on the
				// MDI parent instead of being shown from this form.
				this.DialogResult = DialogResult.OK;

				try
				{
					Program.MdiParent.BeginInvoke(new MethodInvoker(() =>
					{
						if (result == true)
						{
							CfmMessages.ProfileWritten();
						}
						else
						{
							CfmMessages.CannotWriteProfile();
						}
					}));
				}
				catch { }
			}
			catch
			{
				CfmMessages.InvalidFile();
			}
		}

		private void _lstdir_DoubleClick(object sender, EventArgs e)
		{
			_btnOK.PerformClick();
		}

		#region Multi Language Support

		public void Translate(RM resources, System.Globalization.CultureInfo culture)
		{
			this.Text = resources.GetString("PF_Profiler");

			// The "..." is added after the translated browse text.
			this._btnBrowseFile.Text = resources.GetString("EX_Browse") + "...";
			_lblFolderLocation.Text = resources.GetString("PO_FolderLocation");

			this._btnOK.Text = resources.GetString("RD_OK");
			this._btnCancel.Text = resources.GetString("CP_Cancel");
		}

		#endregion Multi Language Support
	}
}
