namespace Talrenix.Cfm.Controls
{
	partial class NameForm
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

		private void InitializeComponent()
		{
			this._lblName = new System.Windows.Forms.Label();
			this._txtName = new System.Windows.Forms.TextBox();
			this._btnClose = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lblName
			// 
			this._lblName.AutoSize = true;
			this._lblName.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lblName.Location = new System.Drawing.Point(12, 9);
			this._lblName.Name = "_lblName";
			this._lblName.Size = new System.Drawing.Size(41, 18);
			this._lblName.TabIndex = 2;
			this._lblName.Text = "Name";
			// 
			// _txtName
			// 
			this._txtName.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._txtName.Location = new System.Drawing.Point(60, 6);
			this._txtName.Name = "_txtName";
			this._txtName.Size = new System.Drawing.Size(220, 23);
			this._txtName.TabIndex = 0;
			// 
			// _btnClose
			// 
			this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnClose.Location = new System.Drawing.Point(192, 38);
			this._btnClose.Name = "_btnClose";
			this._btnClose.Size = new System.Drawing.Size(88, 30);
			this._btnClose.TabIndex = 1;
			this._btnClose.Text = "Cancel";
			this._btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._btnClose.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._btnOK.Location = new System.Drawing.Point(98, 38);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(88, 30);
			this._btnOK.TabIndex = 3;
			this._btnOK.Text = "OK";
			this._btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// NameForm
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this._btnClose;
			this.ClientSize = new System.Drawing.Size(292, 80);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnClose);
			this.Controls.Add(this._txtName);
			this.Controls.Add(this._lblName);
			this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "NameForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Name";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label _lblName;
		private System.Windows.Forms.TextBox _txtName;
		private System.Windows.Forms.Button _btnClose;
		private System.Windows.Forms.Button _btnOK;
	}
}
