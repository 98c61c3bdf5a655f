namespace ForceView.Settings
{
    partial class ChannelSettingsControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._cbUnits = new System.Windows.Forms.ComboBox();
            this._lblRange = new System.Windows.Forms.Label();
            this._lblUnits = new System.Windows.Forms.Label();
            this._lblRangeUnit = new System.Windows.Forms.Label();
            this._chkEnabled = new System.Windows.Forms.CheckBox();
            this._numRange = new System.Windows.Forms.NumericUpDown();
            this._cbRangeUnits = new System.Windows.Forms.ComboBox();
            this._lblNotAvaliable = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblRangeUnit;
            lblRangeUnit = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numRange)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRangeUnit
            // 
            lblRangeUnit.Location = new System.Drawing.Point(0, 0);
            lblRangeUnit.Name = "lblRangeUnit";
            lblRangeUnit.Size = new System.Drawing.Size(100, 23);
            lblRangeUnit.TabIndex = 0;
            // 
            // _cbUnits
            // 
            this._cbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbUnits.FormattingEnabled = true;
            this._cbUnits.Location = new System.Drawing.Point(128, 37);
            this._cbUnits.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._cbUnits.Name = "_cbUnits";
            this._cbUnits.Size = new System.Drawing.Size(145, 26);
            this._cbUnits.TabIndex = 2;
            // 
            // _lblRange
            // 
            this._lblRange.AutoSize = true;
            this._lblRange.BackColor = System.Drawing.SystemColors.Control;
            this._lblRange.Location = new System.Drawing.Point(2, 69);
            this._lblRange.Name = "_lblRange";
            this._lblRange.Size = new System.Drawing.Size(51, 18);
            this._lblRange.TabIndex = 3;
            this._lblRange.Text = "Range:";
            // 
            // _lblUnits
            // 
            this._lblUnits.AutoSize = true;
            this._lblUnits.BackColor = System.Drawing.SystemColors.Control;
            this._lblUnits.Location = new System.Drawing.Point(2, 39);
            this._lblUnits.Name = "_lblUnits";
            this._lblUnits.Size = new System.Drawing.Size(46, 18);
            this._lblUnits.TabIndex = 1;
            this._lblUnits.Text = "Units:";
            // 
            // _lblRangeUnit
            // 
            this._lblRangeUnit.AutoSize = true;
            this._lblRangeUnit.BackColor = System.Drawing.SystemColors.Control;
            this._lblRangeUnit.Location = new System.Drawing.Point(224, 69);
            this._lblRangeUnit.Name = "_lblRangeUnit";
            this._lblRangeUnit.Size = new System.Drawing.Size(19, 18);
            this._lblRangeUnit.TabIndex = 5;
            this._lblRangeUnit.Text = "lb";
            // 
            // _chkEnabled
            // 
            this._chkEnabled.AutoSize = true;
            this._chkEnabled.BackColor = System.Drawing.SystemColors.Control;
            this._chkEnabled.Location = new System.Drawing.Point(2, 2);
            this._chkEnabled.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._chkEnabled.Name = "_chkEnabled";
            this._chkEnabled.Size = new System.Drawing.Size(77, 22);
            this._chkEnabled.TabIndex = 0;
            this._chkEnabled.Text = "Enabled";
            this._chkEnabled.UseVisualStyleBackColor = false;
            // 
            // _numRange
            // 
            this._numRange.Location = new System.Drawing.Point(128, 67);
            this._numRange.Margin = new System.Windows.Forms.Padding(2);
            this._numRange.Name = "_numRange";
            this._numRange.Size = new System.Drawing.Size(90, 23);
            this._numRange.TabIndex = 4;
            this._numRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _cbRangeUnits
            // 
            this._cbRangeUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbRangeUnits.FormattingEnabled = true;
            this._cbRangeUnits.Location = new System.Drawing.Point(223, 66);
            this._cbRangeUnits.Name = "_cbRangeUnits";
            this._cbRangeUnits.Size = new System.Drawing.Size(50, 26);
            this._cbRangeUnits.TabIndex = 6;
            // 
            // _lblNotAvaliable
            // 
            this._lblNotAvaliable.AutoSize = true;
            this._lblNotAvaliable.Location = new System.Drawing.Point(129, 39);
            this._lblNotAvaliable.Name = "_lblNotAvaliable";
            this._lblNotAvaliable.Size = new System.Drawing.Size(89, 18);
            this._lblNotAvaliable.TabIndex = 7;
            this._lblNotAvaliable.Tag = "set_NotAvailable";
            this._lblNotAvaliable.Text = "Not available";
            this._lblNotAvaliable.Visible = false;
            // 
            // ChannelSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lblNotAvaliable);
            this.Controls.Add(this._numRange);
            this.Controls.Add(this._lblRangeUnit);
            this.Controls.Add(this._cbUnits);
            this.Controls.Add(this._lblRange);
            this.Controls.Add(this._lblUnits);
            this.Controls.Add(this._chkEnabled);
            this.Controls.Add(this._cbRangeUnits);
            this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ChannelSettingsControl";
            this.Size = new System.Drawing.Size(289, 192);
            ((System.ComponentModel.ISupportInitialize)(this._numRange)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox _cbUnits;
        private System.Windows.Forms.Label _lblRange;
        private System.Windows.Forms.Label _lblUnits;
        private System.Windows.Forms.Label _lblRangeUnit;
        private System.Windows.Forms.CheckBox _chkEnabled;
        private System.Windows.Forms.NumericUpDown _numRange;
        private System.Windows.Forms.ComboBox _cbRangeUnits;
        private System.Windows.Forms.Label _lblNotAvaliable;
    }
}
