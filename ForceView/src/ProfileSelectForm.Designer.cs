namespace ForceView
{
	partial class ProfileSelectForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._txtdir = new System.Windows.Forms.TextBox();
			this._lstdir = new System.Windows.Forms.ListBox();
			this._btnBrowseFile = new System.Windows.Forms.Button();
			this._lblFolderLocation = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.Image = global::ForceView.Properties.Resources.tick;
			this._btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnOK.Location = new System.Drawing.Point(179, 439);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(117, 30);
			this._btnOK.TabIndex = 31;
			this._btnOK.Text = "OK";
			this._btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._btnOK.Click += new System.EventHandler(this.OnOK);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Image = global::ForceView.Properties.Resources.cross;
			this._btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnCancel.Location = new System.Drawing.Point(302, 439);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(117, 30);
			this._btnCancel.TabIndex = 30;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _txtdir
			// 
			this._txtdir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._txtdir.Location = new System.Drawing.Point(12, 31);
			this._txtdir.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._txtdir.Name = "_txtdir";
			this._txtdir.ReadOnly = true;
			this._txtdir.Size = new System.Drawing.Size(407, 23);
			this._txtdir.TabIndex = 33;
			// 
			// _lstdir
			// 
			this._lstdir.AllowDrop = true;
			this._lstdir.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._lstdir.FormattingEnabled = true;
			this._lstdir.ItemHeight = 18;
			this._lstdir.Location = new System.Drawing.Point(13, 68);
			this._lstdir.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._lstdir.Name = "_lstdir";
			this._lstdir.Size = new System.Drawing.Size(407, 346);
			this._lstdir.TabIndex = 32;
			this._lstdir.SelectedIndexChanged += new System.EventHandler(this.OnListBoxSelectedIndexChanged);
			this._lstdir.DoubleClick += new System.EventHandler(this._lstdir_DoubleClick);
			// 
			// _btnBrowseFile
			// 
			this._btnBrowseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._btnBrowseFile.Image = global::ForceView.Properties.Resources.script;
			this._btnBrowseFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnBrowseFile.Location = new System.Drawing.Point(13, 438);
			this._btnBrowseFile.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this._btnBrowseFile.Name = "_btnBrowseFile";
			this._btnBrowseFile.Size = new System.Drawing.Size(116, 31);
			this._btnBrowseFile.TabIndex = 36;
			this._btnBrowseFile.Text = "Browse ...";
			this._btnBrowseFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._btnBrowseFile.UseVisualStyleBackColor = true;
			this._btnBrowseFile.Click += new System.EventHandler(this.OnBrowseFile);
			// 
			// _lblFolderLocation
			// 
			this._lblFolderLocation.AutoSize = true;
			this._lblFolderLocation.Location = new System.Drawing.Point(12, 9);
			this._lblFolderLocation.Name = "_lblFolderLocation";
			this._lblFolderLocation.Size = new System.Drawing.Size(145, 18);
			this._lblFolderLocation.TabIndex = 38;
			this._lblFolderLocation.Text = "Profile Folder Location:";
			// 
			// ProfileSelectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(431, 481);
			this.Controls.Add(this._lblFolderLocation);
			this.Controls.Add(this._btnBrowseFile);
			this.Controls.Add(this._txtdir);
			this.Controls.Add(this._lstdir);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ProfileSelectForm";
			this.Text = "Profiler";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.TextBox _txtdir;
		private System.Windows.Forms.ListBox _lstdir;
		private System.Windows.Forms.Button _btnBrowseFile;
		private System.Windows.Forms.Label _lblFolderLocation;
	}
}
