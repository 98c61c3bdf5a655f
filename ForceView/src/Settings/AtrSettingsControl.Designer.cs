namespace ForceView.Settings
{
	public class AtrSettingsControl : System.Windows.Forms.UserControl, Talrenix.Cfm.Controller.IController
	{
		#region Properties

		public Talrenix.Cfm.Controller.ControllerBase Controller
		{
			get
			{
				return _c;
			}
		}

		#endregion



		#region Simple

		// Constructs a new atr settings UI control.
		public AtrSettingsControl()
		{
			InitializeComponent();
			_c = new Talrenix.Cfm.Controller.AtrSettingsController(this);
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
            this._cbCalcRate = new System.Windows.Forms.ComboBox();
            this._cbSampleRate = new System.Windows.Forms.ComboBox();
            this._lblCalcRate = new System.Windows.Forms.Label();
            this._lblSampleRate = new System.Windows.Forms.Label();
            this._chkATR = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _cbCalcRate
            // 
            this._cbCalcRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbCalcRate.FormattingEnabled = true;
            this._cbCalcRate.Items.AddRange(new object[] {
            "Low",
            "Medium",
            "High"});
            this._cbCalcRate.Location = new System.Drawing.Point(190, 66);
            this._cbCalcRate.Margin = new System.Windows.Forms.Padding(2);
            this._cbCalcRate.Name = "_cbCalcRate";
            this._cbCalcRate.Size = new System.Drawing.Size(79, 26);
            this._cbCalcRate.TabIndex = 4;
            // 
            // _cbSampleRate
            // 
            this._cbSampleRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSampleRate.FormattingEnabled = true;
            this._cbSampleRate.Items.AddRange(new object[] {
            "Low",
            "Medium",
            "High"});
            this._cbSampleRate.Location = new System.Drawing.Point(190, 37);
            this._cbSampleRate.Margin = new System.Windows.Forms.Padding(2);
            this._cbSampleRate.Name = "_cbSampleRate";
            this._cbSampleRate.Size = new System.Drawing.Size(79, 26);
            this._cbSampleRate.TabIndex = 2;
            // 
            // _lblCalcRate
            // 
            this._lblCalcRate.AutoSize = true;
            this._lblCalcRate.Location = new System.Drawing.Point(2, 69);
            this._lblCalcRate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblCalcRate.Name = "_lblCalcRate";
            this._lblCalcRate.Size = new System.Drawing.Size(112, 18);
            this._lblCalcRate.TabIndex = 3;
            this._lblCalcRate.Text = "Calculation rate:";
            // 
            // _lblSampleRate
            // 
            this._lblSampleRate.AutoSize = true;
            this._lblSampleRate.Location = new System.Drawing.Point(2, 39);
            this._lblSampleRate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSampleRate.Name = "_lblSampleRate";
            this._lblSampleRate.Size = new System.Drawing.Size(87, 18);
            this._lblSampleRate.TabIndex = 1;
            this._lblSampleRate.Text = "Sample rate:";
            // 
            // _chkATR
            // 
            this._chkATR.AutoSize = true;
            this._chkATR.BackColor = System.Drawing.SystemColors.Control;
            this._chkATR.Location = new System.Drawing.Point(2, 2);
            this._chkATR.Margin = new System.Windows.Forms.Padding(2);
            this._chkATR.Name = "_chkATR";
            this._chkATR.Size = new System.Drawing.Size(106, 22);
            this._chkATR.TabIndex = 0;
            this._chkATR.Text = "ATR Enabled";
            this._chkATR.UseVisualStyleBackColor = false;
            // 
            // AtrSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._cbCalcRate);
            this.Controls.Add(this._cbSampleRate);
            this.Controls.Add(this._lblCalcRate);
            this.Controls.Add(this._lblSampleRate);
            this.Controls.Add(this._chkATR);
            this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "AtrSettingsControl";
            this.Size = new System.Drawing.Size(293, 183);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
		#endregion



		#region Members

		private Talrenix.Cfm.Controller.AtrSettingsController _c;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ComboBox _cbCalcRate;
		private System.Windows.Forms.ComboBox _cbSampleRate;
		private System.Windows.Forms.Label _lblCalcRate;
		private System.Windows.Forms.Label _lblSampleRate;
		private System.Windows.Forms.CheckBox _chkATR;

		#endregion
	}
}
