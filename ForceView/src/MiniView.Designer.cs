namespace ForceView
{
	partial class MiniView
	{
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this._lblTitle = new System.Windows.Forms.Label();
			this._panCurve = new System.Windows.Forms.Panel();
			this._panButtons = new System.Windows.Forms.Panel();
			this._btnHideBorder = new System.Windows.Forms.Button();
			this._btnLearn = new System.Windows.Forms.Button();
			this._btnProfile = new System.Windows.Forms.Button();
			this._btnConfig = new System.Windows.Forms.Button();
			this._btnExpand = new System.Windows.Forms.Button();
			this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._panVR = new System.Windows.Forms.Panel();
			this._panVRTol = new System.Windows.Forms.Panel();
			this._lblTitleVR = new System.Windows.Forms.Label();
			this._lblVRLo = new System.Windows.Forms.Label();
			this._lblVRHi = new System.Windows.Forms.Label();
			this._panHR = new System.Windows.Forms.Panel();
			this._panHRTol = new System.Windows.Forms.Panel();
			this._lblTitleHR = new System.Windows.Forms.Label();
			this._lblHRLo = new System.Windows.Forms.Label();
			this._lblHRHi = new System.Windows.Forms.Label();
			this._panPeak = new System.Windows.Forms.Panel();
			this._panPeakTol = new System.Windows.Forms.Panel();
			this._lblTitlePeak = new System.Windows.Forms.Label();
			this._lblPeakLo = new System.Windows.Forms.Label();
			this._lblPeakHi = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this._panButtons.SuspendLayout();
			this._tableLayoutPanel.SuspendLayout();
			this._panVR.SuspendLayout();
			this._panHR.SuspendLayout();
			this._panPeak.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lblTitle
			// 
			this._lblTitle.AutoSize = true;
			this._lblTitle.Location = new System.Drawing.Point(3, 10);
			this._lblTitle.Name = "_lblTitle";
			this._lblTitle.Size = new System.Drawing.Size(0, 13);
			this._lblTitle.TabIndex = 2;
			// 
			// _panCurve
			// 
			this._panCurve.BackColor = System.Drawing.SystemColors.Control;
			this._panCurve.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panCurve.Location = new System.Drawing.Point(0, 0);
			this._panCurve.Name = "_panCurve";
			this._panCurve.Size = new System.Drawing.Size(324, 276);
			this._panCurve.TabIndex = 1;
			// 
			// _panButtons
			// 
			this._panButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._panButtons.Controls.Add(this._btnHideBorder);
			this._panButtons.Controls.Add(this._btnLearn);
			this._panButtons.Controls.Add(this._btnProfile);
			this._panButtons.Controls.Add(this._btnConfig);
			this._panButtons.Controls.Add(this._btnExpand);
			this._panButtons.Location = new System.Drawing.Point(399, 0);
			this._panButtons.Name = "_panButtons";
			this._panButtons.Size = new System.Drawing.Size(40, 278);
			this._panButtons.TabIndex = 7;
			// 
			// _btnHideBorder
			// 
			this._btnHideBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnHideBorder.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this._btnHideBorder.Image = global::ForceView.Properties.Resources._lock;
			this._btnHideBorder.Location = new System.Drawing.Point(3, 119);
			this._btnHideBorder.Name = "_btnHideBorder";
			this._btnHideBorder.Size = new System.Drawing.Size(34, 23);
			this._btnHideBorder.TabIndex = 4;
			this._btnHideBorder.UseVisualStyleBackColor = true;
			this._btnHideBorder.Visible = false;
			this._btnHideBorder.Click += new System.EventHandler(this.OnHideBorder);
			// 
			// _btnLearn
			// 
			this._btnLearn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnLearn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this._btnLearn.Image = global::ForceView.Properties.Resources.user_learn;
			this._btnLearn.Location = new System.Drawing.Point(3, 3);
			this._btnLearn.Name = "_btnLearn";
			this._btnLearn.Size = new System.Drawing.Size(34, 23);
			this._btnLearn.TabIndex = 0;
			this._btnLearn.UseVisualStyleBackColor = true;
			this._btnLearn.Click += new System.EventHandler(this.OnLearn);
			// 
			// _btnProfile
			// 
			this._btnProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnProfile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this._btnProfile.Image = global::ForceView.Properties.Resources.folder;
			this._btnProfile.Location = new System.Drawing.Point(3, 61);
			this._btnProfile.Name = "_btnProfile";
			this._btnProfile.Size = new System.Drawing.Size(34, 23);
			this._btnProfile.TabIndex = 2;
			this._btnProfile.UseVisualStyleBackColor = true;
			this._btnProfile.Click += new System.EventHandler(this.OnProfile);
			// 
			// _btnConfig
			// 
			this._btnConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnConfig.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this._btnConfig.Image = global::ForceView.Properties.Resources.wrench_orange;
			this._btnConfig.Location = new System.Drawing.Point(3, 32);
			this._btnConfig.Name = "_btnConfig";
			this._btnConfig.Size = new System.Drawing.Size(34, 23);
			this._btnConfig.TabIndex = 1;
			this._btnConfig.UseVisualStyleBackColor = true;
			this._btnConfig.Click += new System.EventHandler(this.OnConfig);
			// 
			// _btnExpand
			// 
			this._btnExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnExpand.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this._btnExpand.Image = global::ForceView.Properties.Resources.magnifier;
			this._btnExpand.Location = new System.Drawing.Point(3, 90);
			this._btnExpand.Name = "_btnExpand";
			this._btnExpand.Size = new System.Drawing.Size(34, 23);
			this._btnExpand.TabIndex = 3;
			this._btnExpand.UseVisualStyleBackColor = true;
			this._btnExpand.Click += new System.EventHandler(this.OnExpand);
			// 
			// _tableLayoutPanel
			// 
			this._tableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
			this._tableLayoutPanel.ColumnCount = 1;
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableLayoutPanel.Controls.Add(this._panVR, 0, 2);
			this._tableLayoutPanel.Controls.Add(this._panHR, 0, 1);
			this._tableLayoutPanel.Controls.Add(this._panPeak, 0, 0);
			this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this._tableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this._tableLayoutPanel.Location = new System.Drawing.Point(324, 0);
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.RowCount = 3;
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._tableLayoutPanel.Size = new System.Drawing.Size(72, 276);
			this._tableLayoutPanel.TabIndex = 8;
			// 
			// _panVR
			// 
			this._panVR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panVR.Controls.Add(this._panVRTol);
			this._panVR.Controls.Add(this._lblTitleVR);
			this._panVR.Controls.Add(this._lblVRLo);
			this._panVR.Controls.Add(this._lblVRHi);
			this._panVR.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panVR.Location = new System.Drawing.Point(3, 185);
			this._panVR.Margin = new System.Windows.Forms.Padding(1);
			this._panVR.Name = "_panVR";
			this._panVR.Size = new System.Drawing.Size(66, 88);
			this._panVR.TabIndex = 2;
			// 
			// _panVRTol
			// 
			this._panVRTol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._panVRTol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panVRTol.Location = new System.Drawing.Point(32, 23);
			this._panVRTol.Name = "_panVRTol";
			this._panVRTol.Size = new System.Drawing.Size(23, 55);
			this._panVRTol.TabIndex = 5;
			this._panVRTol.Paint += new System.Windows.Forms.PaintEventHandler(this._panVRTol_Paint);
			// 
			// _lblTitleVR
			// 
			this._lblTitleVR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._lblTitleVR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblTitleVR.Location = new System.Drawing.Point(-1, 2);
			this._lblTitleVR.Name = "_lblTitleVR";
			this._lblTitleVR.Size = new System.Drawing.Size(66, 13);
			this._lblTitleVR.TabIndex = 4;
			this._lblTitleVR.Text = "VR %";
			this._lblTitleVR.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _lblVRLo
			// 
			this._lblVRLo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._lblVRLo.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblVRLo.Location = new System.Drawing.Point(3, 67);
			this._lblVRLo.Name = "_lblVRLo";
			this._lblVRLo.Size = new System.Drawing.Size(29, 18);
			this._lblVRLo.TabIndex = 3;
			this._lblVRLo.Text = "G-";
			this._lblVRLo.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblVRHi
			// 
			this._lblVRHi.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblVRHi.Location = new System.Drawing.Point(3, 16);
			this._lblVRHi.Name = "_lblVRHi";
			this._lblVRHi.Size = new System.Drawing.Size(29, 20);
			this._lblVRHi.TabIndex = 2;
			this._lblVRHi.Text = "G+";
			this._lblVRHi.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _panHR
			// 
			this._panHR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panHR.Controls.Add(this._panHRTol);
			this._panHR.Controls.Add(this._lblTitleHR);
			this._panHR.Controls.Add(this._lblHRLo);
			this._panHR.Controls.Add(this._lblHRHi);
			this._panHR.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panHR.Location = new System.Drawing.Point(3, 94);
			this._panHR.Margin = new System.Windows.Forms.Padding(1);
			this._panHR.Name = "_panHR";
			this._panHR.Size = new System.Drawing.Size(66, 87);
			this._panHR.TabIndex = 1;
			// 
			// _panHRTol
			// 
			this._panHRTol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._panHRTol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panHRTol.Location = new System.Drawing.Point(32, 22);
			this._panHRTol.Name = "_panHRTol";
			this._panHRTol.Size = new System.Drawing.Size(23, 55);
			this._panHRTol.TabIndex = 5;
			this._panHRTol.Paint += new System.Windows.Forms.PaintEventHandler(this._panHRTol_Paint);
			// 
			// _lblTitleHR
			// 
			this._lblTitleHR.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._lblTitleHR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblTitleHR.Location = new System.Drawing.Point(-1, 2);
			this._lblTitleHR.Name = "_lblTitleHR";
			this._lblTitleHR.Size = new System.Drawing.Size(66, 13);
			this._lblTitleHR.TabIndex = 4;
			this._lblTitleHR.Text = "HR %";
			this._lblTitleHR.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _lblHRLo
			// 
			this._lblHRLo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._lblHRLo.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblHRLo.Location = new System.Drawing.Point(3, 68);
			this._lblHRLo.Name = "_lblHRLo";
			this._lblHRLo.Size = new System.Drawing.Size(29, 18);
			this._lblHRLo.TabIndex = 3;
			this._lblHRLo.Text = "G-";
			this._lblHRLo.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblHRHi
			// 
			this._lblHRHi.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblHRHi.Location = new System.Drawing.Point(3, 16);
			this._lblHRHi.Name = "_lblHRHi";
			this._lblHRHi.Size = new System.Drawing.Size(29, 19);
			this._lblHRHi.TabIndex = 2;
			this._lblHRHi.Text = "G+";
			this._lblHRHi.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _panPeak
			// 
			this._panPeak.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panPeak.Controls.Add(this._panPeakTol);
			this._panPeak.Controls.Add(this._lblTitlePeak);
			this._panPeak.Controls.Add(this._lblPeakLo);
			this._panPeak.Controls.Add(this._lblPeakHi);
			this._panPeak.Dock = System.Windows.Forms.DockStyle.Fill;
			this._panPeak.Location = new System.Drawing.Point(3, 3);
			this._panPeak.Margin = new System.Windows.Forms.Padding(1);
			this._panPeak.Name = "_panPeak";
			this._panPeak.Size = new System.Drawing.Size(66, 87);
			this._panPeak.TabIndex = 0;
			// 
			// _panPeakTol
			// 
			this._panPeakTol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._panPeakTol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panPeakTol.Location = new System.Drawing.Point(32, 21);
			this._panPeakTol.Name = "_panPeakTol";
			this._panPeakTol.Size = new System.Drawing.Size(23, 55);
			this._panPeakTol.TabIndex = 3;
			this._panPeakTol.Paint += new System.Windows.Forms.PaintEventHandler(this._panPeakTol_Paint);
			// 
			// _lblTitlePeak
			// 
			this._lblTitlePeak.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this._lblTitlePeak.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblTitlePeak.Location = new System.Drawing.Point(-1, 2);
			this._lblTitlePeak.Name = "_lblTitlePeak";
			this._lblTitlePeak.Size = new System.Drawing.Size(66, 16);
			this._lblTitlePeak.TabIndex = 2;
			this._lblTitlePeak.Text = "Peak %";
			this._lblTitlePeak.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// _lblPeakLo
			// 
			this._lblPeakLo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._lblPeakLo.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblPeakLo.Location = new System.Drawing.Point(3, 66);
			this._lblPeakLo.Name = "_lblPeakLo";
			this._lblPeakLo.Size = new System.Drawing.Size(29, 18);
			this._lblPeakLo.TabIndex = 1;
			this._lblPeakLo.Text = "G-";
			this._lblPeakLo.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblPeakHi
			// 
			this._lblPeakHi.Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblPeakHi.Location = new System.Drawing.Point(3, 16);
			this._lblPeakHi.Name = "_lblPeakHi";
			this._lblPeakHi.Size = new System.Drawing.Size(29, 18);
			this._lblPeakHi.TabIndex = 0;
			this._lblPeakHi.Text = "G+";
			this._lblPeakHi.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this._panCurve);
			this.panel1.Controls.Add(this._tableLayoutPanel);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(396, 276);
			this.panel1.TabIndex = 9;
			// 
			// MiniView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this._panButtons);
			this.Controls.Add(this._lblTitle);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "MiniView";
			this.Size = new System.Drawing.Size(442, 277);
			this._panButtons.ResumeLayout(false);
			this._tableLayoutPanel.ResumeLayout(false);
			this._panVR.ResumeLayout(false);
			this._panHR.ResumeLayout(false);
			this._panPeak.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.Windows.Forms.Button _btnExpand;
		private System.Windows.Forms.Button _btnLearn;
		private System.Windows.Forms.Button _btnConfig;
		private System.Windows.Forms.Label _lblTitle;
		private System.Windows.Forms.Panel _panCurve;
		private System.Windows.Forms.Button _btnProfile;
		private System.Windows.Forms.Button _btnHideBorder;
		private System.Windows.Forms.Panel _panButtons;
		private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
		private System.Windows.Forms.Panel _panPeak;
		private System.Windows.Forms.Panel _panVR;
		private System.Windows.Forms.Panel _panHR;
		private System.Windows.Forms.Label _lblVRLo;
		private System.Windows.Forms.Label _lblVRHi;
		private System.Windows.Forms.Label _lblHRLo;
		private System.Windows.Forms.Label _lblHRHi;
		private System.Windows.Forms.Label _lblPeakLo;
		private System.Windows.Forms.Label _lblPeakHi;
		private System.Windows.Forms.Label _lblTitleVR;
		private System.Windows.Forms.Label _lblTitleHR;
		private System.Windows.Forms.Label _lblTitlePeak;
		private System.Windows.Forms.Panel _panVRTol;
		private System.Windows.Forms.Panel _panHRTol;
		private System.Windows.Forms.Panel _panPeakTol;
		private System.Windows.Forms.Panel panel1;
	}
}
