/*
 * Manages a window for editing the profiles stored on a connected device. A background thread
 * reads the profiles, and each one becomes a drop-down button on the tool strip; menu items on
 * that button replace, save, clear or rename it, and another thread writes the whole set back. A
 * FileSystemWatcher keeps a list box of the .settings, .profile and .profiles files in a chosen
 * folder. Files from that list or from the desktop can be dragged onto a button. The array
 * _entries and the tool strip buttons hold the same ProfileEntry objects, kept in the same order,
 * and each button carries its entry in its Tag.
 */
using System;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Talrenix.Imaging;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using Talrenix.Utilities;

using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Cfm.Controls;

namespace Talrenix.Cfm.Controller
{
	/// <summary>
	/// Builds its behaviour from controls taken from the parent window and a device model; all UI
	/// changes from worker threads are sent back through BeginInvoke.
	/// </summary>
	public class ProfilerController : ITranslatable
	{
		#region Classes

		/// <summary>
		/// Holds the icons for each profile button's menu items and for the name dialog's buttons;
		/// the same Image instances are shared by every button.
		/// </summary>
		public class ImageHolder : IDisposable
		{
			public System.Drawing.Image Save;
			public System.Drawing.Image Replace;
			public System.Drawing.Image Clear;
			public System.Drawing.Image EditName;
			public System.Drawing.Image Folder;

			public System.Drawing.Image OKButton;
			public System.Drawing.Image CloseButton;

			#region IDisposable Members

			public void Dispose()
			{
				ImagingOps.Disposer(this);
				GC.SuppressFinalize(this);
			}

			#endregion
		}

		#endregion

		#region Private Members

		private System.Windows.Forms.Label _lblDragDrop;
		private System.Windows.Forms.ProgressBar _progress;
		private System.Windows.Forms.ToolStrip _toolstrip;
		private System.Windows.Forms.ListBox _lstdir;
		private System.Windows.Forms.TextBox _txtdir;
		private System.Windows.Forms.Button _btnClose;
		private System.Windows.Forms.Button _btnBrowse;
		private System.Windows.Forms.Button _btnReadProfiles;
		private System.Windows.Forms.Button _btnWriteProfiles;
		private System.Windows.Forms.GroupBox _grpMonitorProfiles;
		private System.Windows.Forms.GroupBox _grpFolderProfiles;
		private System.Windows.Forms.ToolStripButton _tsSaveList;
		private System.Windows.Forms.ToolStripButton _tsLoadList;

		/// <summary>
		/// Channel number passed to CfmFiles.LoadSettings whenever a settings or profile file is
		/// loaded into an entry.
		/// </summary>
		private ushort _channelSel;
		private Talrenix.Cfm.Library.CfmDeviceModel _model;
		private System.Windows.Forms.Control _parent;
		/// <summary>
		/// Entries in device order, matching the tool strip buttons one for one; null until a read
		/// or a list load succeeds.
		/// </summary>
		private ProfileEntry[] _entries;
		private ImageHolder _images;
		private ResourceCounter _rc;
		private FileSystemWatcher _fsw;
		/// <summary>
		/// Full path of the file being dragged; set in DragEnter, cleared in DragLeave, and checked
		/// by DragOver and DragDrop.
		/// </summary>
		private string _dragsource;
		private ToolStripDropDownButton _dragselecteditem;

		#endregion

		#region Constructor

		/// <summary>
		/// Sets the fields, points the watcher at the folder saved in the registry, and starts a
		/// device read before it hooks up the button and drag events. If the device is not
		/// connected, the read shows its error message while the window is being built.
		/// </summary>
		public ProfilerController(Control parent, CfmDeviceModel model, ImageHolder ih, ResourceCounter rc, ushort channelSel)
		{
			// MUST Set locals to disposable fields before initializing components.
			ReflectionCache.SetFields(this, parent);
			_parent = parent;
			_model = model;
			_images = ih;
			_rc = rc;
			_channelSel = channelSel;

			_fsw = new FileSystemWatcher();
			_fsw.Created += OnFolderChanged;
			_fsw.Deleted += OnFolderChanged;
			// The watcher's lifetime is tied to the parent window, since the controller has no
			// Dispose of its own.
			parent.Disposed += delegate { _fsw.Dispose(); };

			// Changes _lstdir
			SetFolderPath(model.Registry.ProfilePath);

			// Populate list
			OnReadProfiles(null, null);

			// Hook up events.
			_tsLoadList.Click += OnLoadList;
			_tsSaveList.Click += OnSaveList;
			_btnWriteProfiles.Click += OnWriteProfiles;
			_btnReadProfiles.Click += OnReadProfiles;
			_btnBrowse.Click += OnBrowseDirectory;
			_lstdir.MouseDown += OnListBoxMouseDown;

			_toolstrip.DragEnter += OnProfileDragEnter;
			_toolstrip.DragDrop += OnProfileDragDrop;
			_toolstrip.DragOver += OnProfileDragOver;
			_toolstrip.DragLeave += OnProfileDragLeave;

			// List items hold full paths, which the drag code needs; only the display text drops
			// the watched folder, so "C:\p\Fast.profile" in folder "C:\p" shows as "Fast.profile".
			_lstdir.Format += delegate(object sender, ListControlConvertEventArgs e)
			{
				e.Value = e.ListItem.ToString().Replace(_fsw.Path + Path.DirectorySeparatorChar, "");
			};

			Translate(CfmOps.RM, ResourceManager.CultureInfo);
		}

		#endregion

		#region ITranslatable Members

		public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture)
		{
			_parent.Text = resources.GetString("MDI_MonitorProfiler", culture);
			_lblDragDrop.Text = "<---- " + resources.GetString("PT_DragDrop");
			_btnBrowse.Text = resources.GetString("EX_Browse");
			_btnClose.Text = resources.GetString("UM_Close");
			_btnReadProfiles.Text = resources.GetString("PT_ReadProfiles");
			_btnWriteProfiles.Text = resources.GetString("PT_WriteProfiles");
			_grpMonitorProfiles.Text = resources.GetString("PT_MonitorProfiles");
			_grpFolderProfiles.Text = resources.GetString("PT_FolderProfiles");
			_tsLoadList.Text = resources.GetString("PT_LoadList") + "...";
			_tsSaveList.Text = resources.GetString("PT_SaveList") + "...";
		}

		#endregion

		#region Drag Drop

		/// <summary>
		/// Prefers plain string data, which is what the list box drag supplies, and falls back to a
		/// file drop from outside, of which only the first file is used.
		/// </summary>
		private void OnProfileDragEnter(object sender, DragEventArgs e)
		{
			object o = e.Data.GetData(typeof (string));

			if (o == null)
			{
				o = e.Data.GetData(DataFormats.FileDrop);

				if (o == null)
					return;

				_dragsource = (o as string[])[0];
			}
			else
			{
				_dragsource = o as string;
			}

			// The ".profile" test also accepts ".profiles" list files, since that name contains
			// ".profile".
			if (_dragsource.Contains(".profile") || _dragsource.Contains(".settings"))
			{
				e.Effect = DragDropEffects.Link;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void OnProfileDragLeave(object sender, EventArgs e)
		{
			_dragsource = null;

			foreach (ToolStripItem item in _toolstrip.Items)
				item.BackColor = SystemColors.Control;
		}

		/// <summary>
		/// Highlights every button when a whole list is dragged, because a list replaces them all;
		/// for a single file, only the button under the cursor is highlighted, and that button
		/// becomes the drop target.
		/// </summary>
		private void OnProfileDragOver(object sender, DragEventArgs e)
		{
			if (_dragsource == null)
				return;

			if (_dragsource.Contains(".profiles"))
			{
				foreach (ToolStripItem item in _toolstrip.Items)
				{
					item.BackColor = SystemColors.ControlDarkDark;
				}
			}
			else
			{
				foreach (ToolStripItem item in _toolstrip.Items)
				{
					item.BackColor = SystemColors.Control;
				}
					
				// DragEventArgs gives screen coordinates, so they are converted to tool strip
				// client coordinates before the hit test.
				_dragselecteditem = _toolstrip.GetItemAt(_toolstrip.PointToClient(new Point(e.X, e.Y))) as ToolStripDropDownButton;

				if (_dragselecteditem != null)
				{
					_dragselecteditem.BackColor = SystemColors.ControlDarkDark;
				}
			}
		}

		/// <summary>
		/// Any failure to load the dropped file, whatever its cause, is reported as an invalid
		/// file; the highlight is reset whether or not the drop was used.
		/// </summary>
		private void OnProfileDragDrop(object sender, DragEventArgs e)
		{
			if (_dragsource != null && _dragselecteditem != null)
			{
				try
				{
					if (_dragsource.Contains(".profiles"))
					{
						LoadList(_dragsource);
					}
					else
					{
						IChannelSettings cs;
						CfmFiles.LoadSettings(_dragsource, _channelSel, out cs);
						Replace(_dragselecteditem, _dragsource, cs);
					}
				}
				catch
				{
					CfmMessages.InvalidFile();
				}
			}

			foreach (ToolStripItem item in _toolstrip.Items)
				item.BackColor = SystemColors.Control;
		}

		/// <summary>
		/// A mouse press on the list starts a link drag carrying the selected item's full path,
		/// which OnProfileDragEnter picks up as string data.
		/// </summary>
		void OnListBoxMouseDown(object sender, MouseEventArgs e)
		{
			// If the list has a selected item, start a drag/drop
			if (_lstdir.SelectedIndex > -1 && _lstdir.Items.Count > 0)
			{
				string path = _lstdir.Items[_lstdir.SelectedIndex] as string;
				_toolstrip.DoDragDrop(path, DragDropEffects.Link);
			}
		}

		#endregion

		#region Invokers

		/// <summary>
		/// May be called from the worker threads; BeginInvoke queues the update on the UI thread
		/// and returns without waiting.
		/// </summary>
		private void SetProgress(int value)
		{
			if (_progress.InvokeRequired)
			{
				_progress.BeginInvoke(new Action<int>(SetProgress), value);
				return;
			}

			_progress.Value = value;
		}

		private void SetProgressMaximum(int value)
		{
			if (_progress.InvokeRequired)
			{
				_progress.BeginInvoke(new Action<int>(SetProgressMaximum), value);
				return;
			}

			_progress.Maximum = value;
		}

		#endregion

		#region Browse Path Handlers

		private void OnBrowseDirectory(object sender, EventArgs e)
		{
			using (FolderBrowserDialog ofd = new FolderBrowserDialog())
			{
				if (ofd.ShowDialog() == DialogResult.OK)
				{
					SetFolderPath(ofd.SelectedPath);
				}
			}
		}

		/// <summary>
		/// A missing folder only stops the watcher; the list, the text box and the saved path keep
		/// their old values.
		/// </summary>
		private void SetFolderPath(string path)
		{
			if (Directory.Exists(path))
			{
				_fsw.Path = path;
				_fsw.EnableRaisingEvents = true;
				OnFolderChanged(null, null);
			}
			else
			{
				_fsw.EnableRaisingEvents = false;
			}
		}

		/// <summary>
		/// Watcher events arrive off the UI thread, so the call is re-posted to the parent before
		/// any control is touched.
		/// </summary>
		private void OnFolderChanged(object sender, FileSystemEventArgs e)
		{
			if (_parent.InvokeRequired)
			{
				_parent.BeginInvoke(new FileSystemEventHandler(OnFolderChanged), sender, e);
				return;
			}

			string currentdir = _fsw.Path;

			if (Directory.Exists(currentdir))
			{
				_lstdir.Items.Clear();

				foreach (string file in Directory.GetFiles(currentdir))
				{
					// The match is on substrings, so a name such as "a.profile.bak" also appears
					// in the list.
					if (file.Contains(".settings") || file.Contains(".profile") || file.Contains(".profiles"))
					{
						_lstdir.Items.Add(file);
					}
				}

				// Every refresh saves the current folder to the registry, so the next window opens
				// on it.
				_model.Registry.ProfilePath = currentdir;
				_model.Registry.Save();

				_txtdir.Text = currentdir;
			}
		}

		#endregion

		#region Profile list and Single Profile Handlers

		/// <summary>
		/// Refuses to save an empty list and reports any save error as an invalid profile.
		/// </summary>
		private void OnSaveList(object sender, EventArgs e)
		{
			if (_entries == null || _entries.Length == 0)
			{
				MessageBox.Show(CfmOps.RM.GetString("PT_msgEmptyList"), "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return;
			}

			using (SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.Filter = "CFM Profile List|*.profiles";

				if (sfd.ShowDialog() == DialogResult.OK)
				{
					try
					{
						CfmFiles.SaveProfiles(_entries, sfd.FileName);
					}
					catch
					{
						MessageBox.Show(CfmOps.RM.GetString("PT_msgInvalidProfile"), "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					}
				}
			}
		}

		private void OnLoadList(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "CFM Profile List|*.profiles";

				if (ofd.ShowDialog() == DialogResult.OK)
				{
					try
					{
						LoadList(ofd.FileName);
					}
					catch
					{
						MessageBox.Show(CfmOps.RM.GetString("PT_msgInvalidProfile"), "", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					}
				}
			}
		}

		/// <summary>
		/// Replaces both _entries and all tool strip buttons; if LoadProfiles throws, neither is
		/// changed and the caller shows the error.
		/// </summary>
		private void LoadList(string path)
		{
			_entries = CfmFiles.LoadProfiles(path);
			_toolstrip.Items.Clear();

			foreach (ProfileEntry pe in _entries)
			{
				InvokedAddDropDownButton(pe);
			}
		}

		private void OnProfileReplace(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "Profile/Configuration File|*.profile;*.settings";

				if (ofd.ShowDialog() == DialogResult.OK)
				{
					try
					{
						IChannelSettings cs;
						CfmFiles.LoadSettings(ofd.FileName, _channelSel, out cs);
						Replace((sender as ToolStripItem).OwnerItem as ToolStripDropDownButton, ofd.FileName, cs);
					}
					catch
					{
						CfmMessages.InvalidFile();
					}
				}
			}
		}

		/// <summary>
		/// Used by both the menu's Replace command and by drag and drop.
		/// </summary>
		private void Replace(ToolStripDropDownButton item, string path, IChannelSettings cs)
		{
			// Takes the file name and strips the extensions to form the profile name, e.g.
			// "C:\p\Fast.profile" becomes "Fast". The slot index is kept from the existing entry.
			string fnn = Path.GetFileName(path);
			fnn = fnn.Replace(".settings", "").Replace(".profile", "");
			ProfileEntry pe = item.Tag as ProfileEntry;

			// The entry is changed in place, so the matching element of _entries sees the new
			// config and name without any copy.
			pe.ProfileConfig = new ProfileChannelConfigResponse(cs, _model.ProtocolStyle);
			pe.ProfileName = new ProfileNameResponse(pe.ProfileName.Index, fnn, _model.ProtocolStyle);

			SetName(item, pe);
		}

		private void OnProfileSave(object sender, EventArgs e)
		{
			using (SaveFileDialog sfd = new SaveFileDialog())
			{
				sfd.Filter = "Profile File|*.profile";

				if (sfd.ShowDialog() == DialogResult.OK)
				{
					ProfileEntry pe = (sender as ToolStripItem).OwnerItem.Tag as ProfileEntry;
					CfmFiles.SaveSettings(sfd.FileName, _model.CfmType, pe.ProfileConfig.Settings);
				}
			}
		}

		/// <summary>
		/// Writes the entry to "&lt;folder&gt;\&lt;name&gt;.profile" and then refreshes the folder
		/// list; nothing happens if the text box holds a folder that does not exist.
		/// </summary>
		private void OnProfileSaveFolder(object sender, EventArgs e)
		{
			ProfileEntry pe = (sender as ToolStripItem).OwnerItem.Tag as ProfileEntry;
			string name = pe.ProfileName.Name;

			if (Directory.Exists(_txtdir.Text))
			{
				// Only the profile name is checked; the folder path holds separators, which are
				// invalid file name characters.
				string s = _txtdir.Text + '\\' + name + ".profile";

				if (IsValidPath(name))
				{
					CfmFiles.SaveSettings(s, _model.CfmType, pe.ProfileConfig.Settings);
					SetFolderPath(_txtdir.Text);
				}
				else
				{
					MessageBox.Show("The name has invalid characters.  Please change it.", "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Checks each character of the name against the combined invalid file name and path
		/// character sets; an empty string passes.
		/// </summary>
		static bool IsValidPath(string path)
		{
			var invalid = new System.Collections.Generic.List<char>();
			invalid.AddRange(Path.GetInvalidFileNameChars());
			invalid.AddRange(Path.GetInvalidPathChars());

			foreach (char c in invalid)
			{
				foreach (char t in path)
				{
					if (c == t)
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Finds the entry by the button's position on the tool strip, which relies on buttons and
		/// _entries being in the same order. Only the name is set to "&lt;NONE&gt;"; the config is
		/// left as it was.
		/// </summary>
		private void OnProfileClear(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			int idx = _toolstrip.Items.IndexOf(item.OwnerItem);

			_entries[idx].ProfileName = new ProfileNameResponse(_entries[idx].ProfileName.Index, "<NONE>", _model.ProtocolStyle);
			SetName(item.OwnerItem as ToolStripDropDownButton, _entries[idx]);
		}

		#endregion

		#region Write/Read

		/// <summary>
		/// The name from the dialog is stored as is and keeps the entry's existing slot index.
		/// </summary>
		private void OnProfileEditName(object sender, EventArgs e)
		{
			ToolStripDropDownButton item = (sender as ToolStripItem).OwnerItem as ToolStripDropDownButton;
			ProfileEntry pe = item.Tag as ProfileEntry;

			using (NameForm nf = new NameForm(pe.ProfileName.Name, _images.OKButton, _images.CloseButton))
			{
				if (nf.ShowDialog() == DialogResult.OK)
				{
					pe.ProfileName = new ProfileNameResponse(pe.ProfileName.Index, nf.TheName, _model.ProtocolStyle);
					SetName(item, pe);
				}
			}
		}

		/// <summary>
		/// Checks the connection and the list, disables the three buttons, then writes on a worker
		/// thread after clearing the device's profile header.
		/// </summary>
		private void OnWriteProfiles(object sender, EventArgs e)
		{
			if (!_model.Connected)
			{
				MessageBox.Show(CfmOps.RM.GetString("PT_msgNotConnected"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return;
			}

			if (_entries == null || _entries.Length == 0)
			{
				MessageBox.Show(CfmOps.RM.GetString("PT_msgEmptyList"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return;
			}

			// UI Settings
			_progress.Value = 0;
			_progress.Maximum = _entries.Length;
			_btnClose.Enabled = false;
			_btnWriteProfiles.Enabled = false;
			_btnReadProfiles.Enabled = false;

			new Thread(
				delegate()
				{
					if (_model.ClearProfileHeader())
					{
						// The counter is entered on the worker thread and left in the UI callback,
						// so it stays held until the success message is closed.
						_rc.Enter();
						for (int idx = 0; idx < _entries.Length; idx++)
						{
							// The bar moves only on successful writes, so a failed entry leaves
							// the bar at its last value until the next success.
							if (_model.WriteProfileEntry(_entries[idx]))
								SetProgress(idx + 1);
						}

						_parent.BeginInvoke(new MethodInvoker(
							delegate 
							{
								SetProgress(0);

								MessageBox.Show(CfmOps.RM.GetString("PT_msgSentSuccess"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
								_btnClose.Enabled = true;
								_btnWriteProfiles.Enabled = true;
								_btnReadProfiles.Enabled = true;
								_rc.Exit();
							}
							));
					}
				}
				) { Name = "ProfileController.OnWriteProfiles" }.Start();
		}

		/// <summary>
		/// Clears the buttons at once, then on a worker thread asks the device for its profile
		/// count and reads each profile in turn.
		/// </summary>
		private void OnReadProfiles(object sender, EventArgs e)
		{
			if (!_model.Connected)
			{
				MessageBox.Show(CfmOps.RM.GetString("PT_msgNotConnected"), "ForceView", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return;
			}

			_toolstrip.Items.Clear();
			_progress.Value = 0;
			_btnClose.Enabled = false;
			_btnReadProfiles.Enabled = false;
			_btnWriteProfiles.Enabled = false;

			new Thread(
				delegate()
				{
					ProfileInfoResponse pir = _model.ReadNumberOfProfiles();

					if (pir != null)
					{
						_rc.Enter();
						// The array is sized from the device count before any profile is read, so
						// an entry that fails to read stays null.
						_entries = new ProfileEntry[(int)pir.NumberOfProfiles];

						SetProgressMaximum(_entries.Length);

						for (int idx = 0; idx < _entries.Length; idx++)
						{
							// Device profile numbers start at 1, so with 4 profiles this reads 1
							// to 4 into slots 0 to 3, and the bar moves to 1 to 4 of a maximum of
							// 4.
							ProfileEntry pe = _model.ReadProfile(idx + 1);

							if (pe != null)
							{
								_entries[idx] = pe;

								SetProgress(idx + 1); // Progress Meter

								// Each button is added on the UI thread as soon as its profile
								// arrives, in read order.
								_parent.BeginInvoke(new Action<ProfileEntry>(InvokedAddDropDownButton), pe);
							}
						}

						_parent.BeginInvoke(new MethodInvoker(
							delegate
							{
								_progress.Value = 0;
								_btnClose.Enabled = true;
								_btnReadProfiles.Enabled = true;
								_btnWriteProfiles.Enabled = true;
								_rc.Exit();
							}
						));
					}
				}
			) { Name = "ProfilerController.OnReadProfiles" }.Start();
		}

		/// <summary>
		/// Runs on the UI thread; the menu order set here (Replace, Save As, Save To Folder, Clear,
		/// Edit Name) is what SetName depends on.
		/// </summary>
		private void InvokedAddDropDownButton(ProfileEntry pe)
		{
			ToolStripDropDownButton button = new ToolStripDropDownButton();

			ToolStripMenuItem replace = new ToolStripMenuItem(CfmOps.RM.GetString("PT_Replace") + " ...");
			replace.Image = _images.Replace;
			replace.Click += OnProfileReplace;
			button.DropDownItems.Add(replace);

			ToolStripMenuItem save = new ToolStripMenuItem(CfmOps.RM.GetString("PT_SaveAs") + " ...");
			save.Image = _images.Save;
			save.Click += OnProfileSave;
			button.DropDownItems.Add(save);

			ToolStripMenuItem save1 = new ToolStripMenuItem(CfmOps.RM.GetString("PT_SaveToDir") + " ...");
			save1.Image = _images.Folder;
			save1.Click += OnProfileSaveFolder;
			button.DropDownItems.Add(save1);

			ToolStripMenuItem clear = new ToolStripMenuItem(CfmOps.RM.GetString("MDI_Clear") + " ...");
			clear.Image = _images.Clear;
			clear.Click += OnProfileClear;
			button.DropDownItems.Add(clear);

			ToolStripMenuItem name = new ToolStripMenuItem(CfmOps.RM.GetString("PT_EditName") + " ...");
			name.Image = _images.EditName;
			name.Click += OnProfileEditName;
			button.DropDownItems.Add(name);

			SetName(button, pe);
			button.Tag = pe;
			button.TextAlign = ContentAlignment.MiddleLeft;

			_toolstrip.Items.Add(button);
		}

		/// <summary>
		/// Label shows the slot index and name, as "Profile 3: Fast" when the resource string is
		/// "Profile".
		/// </summary>
		private static void SetName(ToolStripDropDownButton button, ProfileEntry pe)
		{
			button.Text = String.Format("{0} {1}: {2}", CfmOps.RM.GetString("DF_Profile"), pe.ProfileName.Index, pe.ProfileName.Name);
			bool clear = pe.ProfileName.Name.Contains("<NONE>");
			// Items 1 and 2 are the two save commands; they are disabled while the name contains
			// "<NONE>", so a cleared entry cannot be saved to a file.
			button.DropDownItems[1].Enabled = !clear;
			button.DropDownItems[2].Enabled = !clear;
		}

		#endregion
	}
}
