namespace ForceView
{
	partial class SettingsForm
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this._toolstrip = new System.Windows.Forms.ToolStrip();
			this._tsLoadConfig = new System.Windows.Forms.ToolStripButton();
			this._tsSaveConfig = new System.Windows.Forms.ToolStripButton();
			this._tsExportCsv = new System.Windows.Forms.ToolStripButton();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnSave = new System.Windows.Forms.Button();
			this._lbSettings = new System.Windows.Forms.ListBox();
			this._group = new System.Windows.Forms.GroupBox();
			this._scrollbar = new System.Windows.Forms.HScrollBar();
			this._lblLogCount = new System.Windows.Forms.Label();
			this._tabChannels = new System.Windows.Forms.TabControl();
			System.Windows.Forms.ToolStripSeparator sep2 = new System.Windows.Forms.ToolStripSeparator();
			this._toolstrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// sep2
			// 
			sep2.Name = "sep2";
			sep2.Size = new System.Drawing.Size(6, 25);
			// 
			// _toolstrip
			// 
			this._toolstrip.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this._toolstrip.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._toolstrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._toolstrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._tsLoadConfig,
			this._tsSaveConfig,
			sep2,
			this._tsExportCsv});
			this._toolstrip.Location = new System.Drawing.Point(0, 0);
			this._toolstrip.Name = "_toolstrip";
			this._toolstrip.Size = new System.Drawing.Size(691, 25);
			this._toolstrip.TabIndex = 20;
			// 
			// _tsLoadConfig
			// 
			this._tsLoadConfig.Image = ForceView.Properties.Resources.table_refresh;
			this._tsLoadConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsLoadConfig.Name = "_tsLoadConfig";
			this._tsLoadConfig.Size = new System.Drawing.Size(159, 22);
			this._tsLoadConfig.Text = "Load Configuration ...";
			this._tsLoadConfig.Click += new System.EventHandler(this.OnLoadConfig);
			// 
			// _tsSaveConfig
			// 
			this._tsSaveConfig.Image = ForceView.Properties.Resources.table_save;
			this._tsSaveConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsSaveConfig.Name = "_tsSaveConfig";
			this._tsSaveConfig.Size = new System.Drawing.Size(159, 22);
			this._tsSaveConfig.Text = "Save Configuration ...";
			this._tsSaveConfig.Click += new System.EventHandler(this.OnSaveConfig);
			// 
			// _tsExportCsv
			// 
			this._tsExportCsv.Image = ForceView.Properties.Resources.page_white_copy;
			this._tsExportCsv.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._tsExportCsv.Name = "_tsExportCsv";
			this._tsExportCsv.Size = new System.Drawing.Size(127, 22);
			this._tsExportCsv.Text = "Export to CSV ...";
			this._tsExportCsv.Click += new System.EventHandler(this.OnExportCsv);
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Image = ForceView.Properties.Resources.cross;
			this._btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnCancel.Location = new System.Drawing.Point(565, 479);
			this._btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(117, 25);
			this._btnCancel.TabIndex = 9;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnSave
			// 
			this._btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnSave.Image = ForceView.Properties.Resources.tick;
			this._btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnSave.Location = new System.Drawing.Point(442, 479);
			this._btnSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._btnSave.Name = "_btnSave";
			this._btnSave.Size = new System.Drawing.Size(117, 25);
			this._btnSave.TabIndex = 10;
			this._btnSave.Text = "Save";
			this._btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._btnSave.UseVisualStyleBackColor = true;
			this._btnSave.Click += new System.EventHandler(this.OnSave);
			// 
			// _lbSettings
			// 
			this._lbSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this._lbSettings.FormattingEnabled = true;
			this._lbSettings.ItemHeight = 18;
			this._lbSettings.Location = new System.Drawing.Point(18, 58);
			this._lbSettings.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._lbSettings.Name = "_lbSettings";
			this._lbSettings.Size = new System.Drawing.Size(136, 400);
			this._lbSettings.TabIndex = 11;
			// 
			// _group
			// 
			this._group.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._group.Location = new System.Drawing.Point(159, 56);
			this._group.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._group.Name = "_group";
			this._group.Padding = new System.Windows.Forms.Padding(7, 11, 3, 4);
			this._group.Size = new System.Drawing.Size(513, 405);
			this._group.TabIndex = 13;
			this._group.TabStop = false;
			// 
			// _scrollbar
			// 
			this._scrollbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._scrollbar.Location = new System.Drawing.Point(14, 474);
			this._scrollbar.Name = "_scrollbar";
			this._scrollbar.Size = new System.Drawing.Size(417, 20);
			this._scrollbar.TabIndex = 14;
			this._scrollbar.Value = 1;
			this._scrollbar.Visible = false;
			this._scrollbar.ValueChanged += new System.EventHandler(this.OnScrollChanged);
			// 
			// _lblLogCount
			// 
			this._lblLogCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._lblLogCount.AutoSize = true;
			this._lblLogCount.Location = new System.Drawing.Point(367, 490);
			this._lblLogCount.Name = "_lblLogCount";
			this._lblLogCount.Size = new System.Drawing.Size(71, 18);
			this._lblLogCount.TabIndex = 15;
			this._lblLogCount.Text = "0000/0000";
			this._lblLogCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._lblLogCount.Visible = false;
			// 
			// _tabChannels
			// 
			this._tabChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._tabChannels.HotTrack = true;
			this._tabChannels.Location = new System.Drawing.Point(9, 26);
			this._tabChannels.Margin = new System.Windows.Forms.Padding(2);
			this._tabChannels.Name = "_tabChannels";
			this._tabChannels.SelectedIndex = 0;
			this._tabChannels.Size = new System.Drawing.Size(672, 442);
			this._tabChannels.TabIndex = 21;
			// 
			// SettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(691, 516);
			this.Controls.Add(this._toolstrip);
			this.Controls.Add(this._scrollbar);
			this.Controls.Add(this._lblLogCount);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._group);
			this.Controls.Add(this._btnSave);
			this.Controls.Add(this._lbSettings);
			this.Controls.Add(this._tabChannels);
			this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
			this._toolstrip.ResumeLayout(false);
			this._toolstrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnSave;
		private System.Windows.Forms.ListBox _lbSettings;
		private System.Windows.Forms.GroupBox _group;
		private System.Windows.Forms.HScrollBar _scrollbar;
		private System.Windows.Forms.Label _lblLogCount;
		private System.Windows.Forms.ToolStripButton _tsLoadConfig;
		private System.Windows.Forms.ToolStripButton _tsSaveConfig;
		private System.Windows.Forms.TabControl _tabChannels;
		private System.Windows.Forms.ToolStrip _toolstrip;
		private System.Windows.Forms.ToolStripButton _tsExportCsv;
	}
}
