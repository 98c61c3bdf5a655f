using System;


using System.ComponentModel;

using System.Drawing;


using System.Text;

using System.Windows.Forms;



using Talrenix.Cfm.Library;



namespace ForceView.Settings

{
	public class BasicAdvancedControl : UserControl, Talrenix.Cfm.Controller.IController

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

		// Constructs a new basic/advanced toggle control.
		public BasicAdvancedControl()
		{
			InitializeComponent();
			_c = new Talrenix.Cfm.Controller.BasicAdvancedController(this);
		}

		#endregion



		#region Methods

		#region Event Handlers

		private void _rdoBasic_Click(object sender, EventArgs e)
		{
			DisplayMessage();
		}

		private void _rdoAdvanced_Click(object sender, EventArgs e)
		{
			DisplayMessage();
		}
		#endregion

		private void DisplayMessage()
		{
			MessageBox.Show(
				CfmOps.RM.GetString("msg_AdvBasicSelect"),
				"ForceView",
				MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation,
				MessageBoxDefaultButton.Button1);
		}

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
            this._rdoAdvanced = new System.Windows.Forms.RadioButton();
            this._rdoBasic = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // _rdoAdvanced
            // 
            this._rdoAdvanced.AutoSize = true;
            this._rdoAdvanced.Location = new System.Drawing.Point(2, 29);
            this._rdoAdvanced.Margin = new System.Windows.Forms.Padding(2);
            this._rdoAdvanced.Name = "_rdoAdvanced";
            this._rdoAdvanced.Size = new System.Drawing.Size(127, 22);
            this._rdoAdvanced.TabIndex = 1;
            this._rdoAdvanced.Text = "Advanced Mode";
            this._rdoAdvanced.Click += new System.EventHandler(this._rdoAdvanced_Click);
            // 
            // _rdoBasic
            // 
            this._rdoBasic.AutoSize = true;
            this._rdoBasic.Location = new System.Drawing.Point(2, 2);
            this._rdoBasic.Margin = new System.Windows.Forms.Padding(2);
            this._rdoBasic.Name = "_rdoBasic";
            this._rdoBasic.Size = new System.Drawing.Size(97, 22);
            this._rdoBasic.TabIndex = 0;
            this._rdoBasic.Text = "Basic Mode";
            this._rdoBasic.Click += new System.EventHandler(this._rdoBasic_Click);
            // 
            // BasicAdvancedControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._rdoAdvanced);
            this.Controls.Add(this._rdoBasic);
            this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "BasicAdvancedControl";
            this.Size = new System.Drawing.Size(369, 252);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
		#endregion



		#region Members

		private Talrenix.Cfm.Controller.BasicAdvancedController _c;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.RadioButton _rdoAdvanced;
		private System.Windows.Forms.RadioButton _rdoBasic;

		#endregion
	}
}
