namespace ForceView.Settings
{
	public class ChannelInterfaceControl : System.Windows.Forms.UserControl
	{
		#region Properties

		public Talrenix.Cfm.Controller.ChannelInterfaceController Controller
		{
			get
			{
				return _c;
			}
		}

		#endregion



		#region Simple

		// Constructs a control with the specified channel and model and the
		// corresponding controller.
		public ChannelInterfaceControl(
			ushort channel, Talrenix.Cfm.Library.CfmDeviceModel model)
		{
			InitializeComponent();
			_c = new Talrenix.Cfm.Controller.ChannelInterfaceController(this, channel, model);
		}

		#endregion



		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed;
		/// otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._lblSDReset2100 = new System.Windows.Forms.Label();
            this._cbSDReset2100 = new System.Windows.Forms.ComboBox();
            this._lblExternalTimeout2100 = new System.Windows.Forms.Label();
            this._numExternalTimeout2100 = new System.Windows.Forms.NumericUpDown();
            this._numSigmaPass = new System.Windows.Forms.NumericUpDown();
            this._numGross = new System.Windows.Forms.NumericUpDown();
            this._lblSigmaUnits = new System.Windows.Forms.Label();
            this._lblGrossUnits = new System.Windows.Forms.Label();
            this._lblSigmaPass = new System.Windows.Forms.Label();
            this._lblGross = new System.Windows.Forms.Label();
            this._lblConsecFails = new System.Windows.Forms.Label();
            this._pnl3g = new System.Windows.Forms.Panel();
            this._lblSigmaUnits2 = new System.Windows.Forms.Label();
            this._numSigmaFail = new System.Windows.Forms.NumericUpDown();
            this._lblSigmaFail = new System.Windows.Forms.Label();
            this._lblSOReset4100 = new System.Windows.Forms.Label();
            this._cbSOReset4100 = new System.Windows.Forms.ComboBox();
            this._chkOverUnderOpt = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label _lblExternalTimeoutUnit = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numExternalTimeout2100)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numSigmaPass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numGross)).BeginInit();
            this._pnl3g.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numSigmaFail)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblExternalTimeoutUnit
            // 
            _lblExternalTimeoutUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            _lblExternalTimeoutUnit.AutoSize = true;
            _lblExternalTimeoutUnit.BackColor = System.Drawing.SystemColors.Control;
            _lblExternalTimeoutUnit.Location = new System.Drawing.Point(329, 103);
            _lblExternalTimeoutUnit.Name = "_lblExternalTimeoutUnit";
            _lblExternalTimeoutUnit.Size = new System.Drawing.Size(25, 18);
            _lblExternalTimeoutUnit.TabIndex = 68;
            _lblExternalTimeoutUnit.Text = "ms";
            // 
            // _lblSDReset2100
            // 
            this._lblSDReset2100.AutoSize = true;
            this._lblSDReset2100.BackColor = System.Drawing.SystemColors.Control;
            this._lblSDReset2100.Location = new System.Drawing.Point(3, 6);
            this._lblSDReset2100.Name = "_lblSDReset2100";
            this._lblSDReset2100.Size = new System.Drawing.Size(169, 18);
            this._lblSDReset2100.TabIndex = 64;
            this._lblSDReset2100.Text = "Gross Output Reset Method";
            // 
            // _cbSDReset2100
            // 
            this._cbSDReset2100.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cbSDReset2100.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSDReset2100.FormattingEnabled = true;
            this._cbSDReset2100.Location = new System.Drawing.Point(251, 3);
            this._cbSDReset2100.Name = "_cbSDReset2100";
            this._cbSDReset2100.Size = new System.Drawing.Size(103, 26);
            this._cbSDReset2100.TabIndex = 65;
            // 
            // _lblExternalTimeout2100
            // 
            this._lblExternalTimeout2100.AutoSize = true;
            this._lblExternalTimeout2100.BackColor = System.Drawing.SystemColors.Control;
            this._lblExternalTimeout2100.Location = new System.Drawing.Point(3, 103);
            this._lblExternalTimeout2100.Name = "_lblExternalTimeout2100";
            this._lblExternalTimeout2100.Size = new System.Drawing.Size(156, 18);
            this._lblExternalTimeout2100.TabIndex = 66;
            this._lblExternalTimeout2100.Text = "External Trigger Timeout";
            // 
            // _numExternalTimeout2100
            // 
            this._numExternalTimeout2100.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numExternalTimeout2100.Location = new System.Drawing.Point(267, 101);
            this._numExternalTimeout2100.Name = "_numExternalTimeout2100";
            this._numExternalTimeout2100.Size = new System.Drawing.Size(61, 23);
            this._numExternalTimeout2100.TabIndex = 67;
            this._numExternalTimeout2100.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numSigmaPass
            // 
            this._numSigmaPass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numSigmaPass.Location = new System.Drawing.Point(251, 12);
            this._numSigmaPass.Margin = new System.Windows.Forms.Padding(2);
            this._numSigmaPass.Name = "_numSigmaPass";
            this._numSigmaPass.Size = new System.Drawing.Size(55, 23);
            this._numSigmaPass.TabIndex = 74;
            this._numSigmaPass.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numGross
            // 
            this._numGross.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numGross.Location = new System.Drawing.Point(251, 66);
            this._numGross.Margin = new System.Windows.Forms.Padding(2);
            this._numGross.Name = "_numGross";
            this._numGross.Size = new System.Drawing.Size(55, 23);
            this._numGross.TabIndex = 71;
            this._numGross.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblSigmaUnits
            // 
            this._lblSigmaUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._lblSigmaUnits.AutoSize = true;
            this._lblSigmaUnits.BackColor = System.Drawing.SystemColors.Control;
            this._lblSigmaUnits.Location = new System.Drawing.Point(310, 14);
            this._lblSigmaUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSigmaUnits.Name = "_lblSigmaUnits";
            this._lblSigmaUnits.Size = new System.Drawing.Size(42, 18);
            this._lblSigmaUnits.TabIndex = 78;
            this._lblSigmaUnits.Text = "cycles";
            // 
            // _lblGrossUnits
            // 
            this._lblGrossUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._lblGrossUnits.AutoSize = true;
            this._lblGrossUnits.BackColor = System.Drawing.SystemColors.Control;
            this._lblGrossUnits.Location = new System.Drawing.Point(310, 68);
            this._lblGrossUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblGrossUnits.Name = "_lblGrossUnits";
            this._lblGrossUnits.Size = new System.Drawing.Size(42, 18);
            this._lblGrossUnits.TabIndex = 72;
            this._lblGrossUnits.Text = "cycles";
            // 
            // _lblSigmaPass
            // 
            this._lblSigmaPass.AutoSize = true;
            this._lblSigmaPass.BackColor = System.Drawing.SystemColors.Control;
            this._lblSigmaPass.Location = new System.Drawing.Point(104, 14);
            this._lblSigmaPass.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSigmaPass.Name = "_lblSigmaPass";
            this._lblSigmaPass.Size = new System.Drawing.Size(79, 18);
            this._lblSigmaPass.TabIndex = 73;
            this._lblSigmaPass.Text = "Sigma Pass:";
            // 
            // _lblGross
            // 
            this._lblGross.AutoSize = true;
            this._lblGross.BackColor = System.Drawing.SystemColors.Control;
            this._lblGross.Location = new System.Drawing.Point(104, 68);
            this._lblGross.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblGross.Name = "_lblGross";
            this._lblGross.Size = new System.Drawing.Size(71, 18);
            this._lblGross.TabIndex = 70;
            this._lblGross.Text = "Gross Fail:";
            // 
            // _lblConsecFails
            // 
            this._lblConsecFails.AutoSize = true;
            this._lblConsecFails.BackColor = System.Drawing.SystemColors.Control;
            this._lblConsecFails.Font = new System.Drawing.Font("Trebuchet MS", 10F, System.Drawing.FontStyle.Underline);
            this._lblConsecFails.Location = new System.Drawing.Point(3, 0);
            this._lblConsecFails.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblConsecFails.Name = "_lblConsecFails";
            this._lblConsecFails.Size = new System.Drawing.Size(91, 18);
            this._lblConsecFails.TabIndex = 69;
            this._lblConsecFails.Text = "Consecutive:";
            // 
            // _pnl3g
            // 
            this._pnl3g.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._pnl3g.Controls.Add(this._lblSigmaUnits2);
            this._pnl3g.Controls.Add(this._numSigmaFail);
            this._pnl3g.Controls.Add(this._lblSigmaFail);
            this._pnl3g.Controls.Add(this._numSigmaPass);
            this._pnl3g.Controls.Add(this._numGross);
            this._pnl3g.Controls.Add(this._lblSigmaUnits);
            this._pnl3g.Controls.Add(this._lblGrossUnits);
            this._pnl3g.Controls.Add(this._lblSigmaPass);
            this._pnl3g.Controls.Add(this._lblGross);
            this._pnl3g.Controls.Add(this._lblConsecFails);
            this._pnl3g.Location = new System.Drawing.Point(0, 136);
            this._pnl3g.Name = "_pnl3g";
            this._pnl3g.Size = new System.Drawing.Size(354, 91);
            this._pnl3g.TabIndex = 76;
            // 
            // _lblSigmaUnits2
            // 
            this._lblSigmaUnits2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._lblSigmaUnits2.AutoSize = true;
            this._lblSigmaUnits2.BackColor = System.Drawing.SystemColors.Control;
            this._lblSigmaUnits2.Location = new System.Drawing.Point(310, 41);
            this._lblSigmaUnits2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSigmaUnits2.Name = "_lblSigmaUnits2";
            this._lblSigmaUnits2.Size = new System.Drawing.Size(42, 18);
            this._lblSigmaUnits2.TabIndex = 79;
            this._lblSigmaUnits2.Text = "cycles";
            // 
            // _numSigmaFail
            // 
            this._numSigmaFail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numSigmaFail.Location = new System.Drawing.Point(251, 39);
            this._numSigmaFail.Margin = new System.Windows.Forms.Padding(2);
            this._numSigmaFail.Name = "_numSigmaFail";
            this._numSigmaFail.Size = new System.Drawing.Size(55, 23);
            this._numSigmaFail.TabIndex = 77;
            this._numSigmaFail.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblSigmaFail
            // 
            this._lblSigmaFail.AutoSize = true;
            this._lblSigmaFail.BackColor = System.Drawing.SystemColors.Control;
            this._lblSigmaFail.Location = new System.Drawing.Point(104, 41);
            this._lblSigmaFail.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSigmaFail.Name = "_lblSigmaFail";
            this._lblSigmaFail.Size = new System.Drawing.Size(74, 18);
            this._lblSigmaFail.TabIndex = 76;
            this._lblSigmaFail.Text = "Sigma Fail:";
            // 
            // _lblSOReset4100
            // 
            this._lblSOReset4100.AutoSize = true;
            this._lblSOReset4100.BackColor = System.Drawing.SystemColors.Control;
            this._lblSOReset4100.Location = new System.Drawing.Point(3, 72);
            this._lblSOReset4100.Name = "_lblSOReset4100";
            this._lblSOReset4100.Size = new System.Drawing.Size(172, 18);
            this._lblSOReset4100.TabIndex = 77;
            this._lblSOReset4100.Text = "Sigma Output Reset Method";
            // 
            // _cbSOReset4100
            // 
            this._cbSOReset4100.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cbSOReset4100.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSOReset4100.FormattingEnabled = true;
            this._cbSOReset4100.Location = new System.Drawing.Point(251, 69);
            this._cbSOReset4100.Name = "_cbSOReset4100";
            this._cbSOReset4100.Size = new System.Drawing.Size(103, 26);
            this._cbSOReset4100.TabIndex = 78;
            // 
            // _chkOverUnderOpt
            // 
            this._chkOverUnderOpt.AutoSize = true;
            this._chkOverUnderOpt.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._chkOverUnderOpt.Location = new System.Drawing.Point(33, 38);
            this._chkOverUnderOpt.Name = "_chkOverUnderOpt";
            this._chkOverUnderOpt.Size = new System.Drawing.Size(139, 22);
            this._chkOverUnderOpt.TabIndex = 79;
            this._chkOverUnderOpt.Text = "Over/Under Option";
            this._chkOverUnderOpt.UseVisualStyleBackColor = true;
            // 
            // ChannelInterfaceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._chkOverUnderOpt);
            this.Controls.Add(this._lblSOReset4100);
            this.Controls.Add(this._cbSOReset4100);
            this.Controls.Add(this._pnl3g);
            this.Controls.Add(this._numExternalTimeout2100);
            this.Controls.Add(this._lblSDReset2100);
            this.Controls.Add(this._cbSDReset2100);
            this.Controls.Add(_lblExternalTimeoutUnit);
            this.Controls.Add(this._lblExternalTimeout2100);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ChannelInterfaceControl";
            this.Size = new System.Drawing.Size(357, 227);
            ((System.ComponentModel.ISupportInitialize)(this._numExternalTimeout2100)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numSigmaPass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numGross)).EndInit();
            this._pnl3g.ResumeLayout(false);
            this._pnl3g.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numSigmaFail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
		#endregion



		#region Members

		private Talrenix.Cfm.Controller.ChannelInterfaceController _c;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label _lblSDReset2100;
		private System.Windows.Forms.ComboBox _cbSDReset2100;
		private System.Windows.Forms.Label _lblExternalTimeout2100;
		private System.Windows.Forms.NumericUpDown _numExternalTimeout2100;
		private System.Windows.Forms.NumericUpDown _numSigmaPass;
		private System.Windows.Forms.NumericUpDown _numGross;
		private System.Windows.Forms.Label _lblSigmaUnits;
		private System.Windows.Forms.Label _lblGrossUnits;
		private System.Windows.Forms.Label _lblSigmaPass;
		private System.Windows.Forms.Label _lblGross;
		private System.Windows.Forms.Label _lblConsecFails;
		private System.Windows.Forms.Panel _pnl3g;
		private System.Windows.Forms.Label _lblSOReset4100;
		private System.Windows.Forms.ComboBox _cbSOReset4100;
		private System.Windows.Forms.NumericUpDown _numSigmaFail;
		private System.Windows.Forms.Label _lblSigmaFail;
		private System.Windows.Forms.Label _lblSigmaUnits2;
        private System.Windows.Forms.CheckBox _chkOverUnderOpt;

		#endregion
	}
}
