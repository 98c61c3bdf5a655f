namespace ForceView
{
    partial class CurveDisplayForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._chkXAxisGrid = new System.Windows.Forms.CheckBox();
            this._rdoXAxisSamples = new System.Windows.Forms.RadioButton();
            this._rdoXAxisOff = new System.Windows.Forms.RadioButton();
            this._rdoXAxisPercent = new System.Windows.Forms.RadioButton();
            this._rdoYeu = new System.Windows.Forms.RadioButton();
            this._rdoYOff = new System.Windows.Forms.RadioButton();
            this._rdoYPercent = new System.Windows.Forms.RadioButton();
            this._chkAlignmentHeight = new System.Windows.Forms.CheckBox();
            this._btnSave = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._chkYAxisGrid = new System.Windows.Forms.CheckBox();
            this._chkVRLines = new System.Windows.Forms.CheckBox();
            this._chkHRLines = new System.Windows.Forms.CheckBox();
            this._groupY = new System.Windows.Forms.GroupBox();
            this._groupX = new System.Windows.Forms.GroupBox();
            this._chkScaleHeight = new System.Windows.Forms.CheckBox();
            this._groupLines = new System.Windows.Forms.GroupBox();
            this._lblThickness = new System.Windows.Forms.Label();
            this._numThickness = new System.Windows.Forms.NumericUpDown();
            this._groupY.SuspendLayout();
            this._groupX.SuspendLayout();
            this._groupLines.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numThickness)).BeginInit();
            this.SuspendLayout();
            // 
            // _chkXAxisGrid
            // 
            this._chkXAxisGrid.AutoSize = true;
            this._chkXAxisGrid.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkXAxisGrid.Location = new System.Drawing.Point(17, 335);
            this._chkXAxisGrid.Name = "_chkXAxisGrid";
            this._chkXAxisGrid.Size = new System.Drawing.Size(98, 24);
            this._chkXAxisGrid.TabIndex = 29;
            this._chkXAxisGrid.Text = "X axis grid";
            // 
            // _rdoXAxisSamples
            // 
            this._rdoXAxisSamples.AutoSize = true;
            this._rdoXAxisSamples.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoXAxisSamples.Location = new System.Drawing.Point(151, 26);
            this._rdoXAxisSamples.Name = "_rdoXAxisSamples";
            this._rdoXAxisSamples.Size = new System.Drawing.Size(125, 24);
            this._rdoXAxisSamples.TabIndex = 11;
            this._rdoXAxisSamples.Text = "X Axis Samples";
            // 
            // _rdoXAxisOff
            // 
            this._rdoXAxisOff.AutoSize = true;
            this._rdoXAxisOff.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoXAxisOff.Location = new System.Drawing.Point(8, 26);
            this._rdoXAxisOff.Name = "_rdoXAxisOff";
            this._rdoXAxisOff.Size = new System.Drawing.Size(94, 24);
            this._rdoXAxisOff.TabIndex = 13;
            this._rdoXAxisOff.Text = "X Axis Off";
            // 
            // _rdoXAxisPercent
            // 
            this._rdoXAxisPercent.AutoSize = true;
            this._rdoXAxisPercent.Checked = true;
            this._rdoXAxisPercent.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoXAxisPercent.Location = new System.Drawing.Point(151, 56);
            this._rdoXAxisPercent.Name = "_rdoXAxisPercent";
            this._rdoXAxisPercent.Size = new System.Drawing.Size(81, 24);
            this._rdoXAxisPercent.TabIndex = 12;
            this._rdoXAxisPercent.TabStop = true;
            this._rdoXAxisPercent.Text = "X Axis %";
            // 
            // _rdoYeu
            // 
            this._rdoYeu.AutoSize = true;
            this._rdoYeu.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoYeu.Location = new System.Drawing.Point(151, 26);
            this._rdoYeu.Name = "_rdoYeu";
            this._rdoYeu.Size = new System.Drawing.Size(137, 24);
            this._rdoYeu.TabIndex = 11;
            this._rdoYeu.Text = "Y Axis ADC units";
            // 
            // _rdoYOff
            // 
            this._rdoYOff.AutoSize = true;
            this._rdoYOff.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoYOff.Location = new System.Drawing.Point(8, 26);
            this._rdoYOff.Name = "_rdoYOff";
            this._rdoYOff.Size = new System.Drawing.Size(95, 24);
            this._rdoYOff.TabIndex = 13;
            this._rdoYOff.Text = "Y Axis Off";
            // 
            // _rdoYPercent
            // 
            this._rdoYPercent.AutoSize = true;
            this._rdoYPercent.Checked = true;
            this._rdoYPercent.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rdoYPercent.Location = new System.Drawing.Point(151, 56);
            this._rdoYPercent.Name = "_rdoYPercent";
            this._rdoYPercent.Size = new System.Drawing.Size(82, 24);
            this._rdoYPercent.TabIndex = 12;
            this._rdoYPercent.TabStop = true;
            this._rdoYPercent.Text = "Y Axis %";
            // 
            // _chkAlignmentHeight
            // 
            this._chkAlignmentHeight.AutoSize = true;
            this._chkAlignmentHeight.Checked = true;
            this._chkAlignmentHeight.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkAlignmentHeight.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkAlignmentHeight.Location = new System.Drawing.Point(8, 56);
            this._chkAlignmentHeight.Name = "_chkAlignmentHeight";
            this._chkAlignmentHeight.Size = new System.Drawing.Size(142, 24);
            this._chkAlignmentHeight.TabIndex = 28;
            this._chkAlignmentHeight.Text = "Alignment height";
            // 
            // _btnSave
            // 
            this._btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSave.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnSave.Image = global::ForceView.Properties.Resources.tick;
            this._btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnSave.Location = new System.Drawing.Point(72, 417);
            this._btnSave.Name = "_btnSave";
            this._btnSave.Size = new System.Drawing.Size(126, 37);
            this._btnSave.TabIndex = 27;
            this._btnSave.Text = "Save";
            this._btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._btnCancel.Image = global::ForceView.Properties.Resources.cross;
            this._btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnCancel.Location = new System.Drawing.Point(204, 417);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(126, 37);
            this._btnCancel.TabIndex = 26;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _chkYAxisGrid
            // 
            this._chkYAxisGrid.AutoSize = true;
            this._chkYAxisGrid.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkYAxisGrid.Location = new System.Drawing.Point(162, 335);
            this._chkYAxisGrid.Name = "_chkYAxisGrid";
            this._chkYAxisGrid.Size = new System.Drawing.Size(99, 24);
            this._chkYAxisGrid.TabIndex = 25;
            this._chkYAxisGrid.Text = "Y axis grid";
            // 
            // _chkVRLines
            // 
            this._chkVRLines.AutoSize = true;
            this._chkVRLines.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkVRLines.Location = new System.Drawing.Point(120, 26);
            this._chkVRLines.Name = "_chkVRLines";
            this._chkVRLines.Size = new System.Drawing.Size(86, 24);
            this._chkVRLines.TabIndex = 23;
            this._chkVRLines.Text = "V-R lines";
            // 
            // _chkHRLines
            // 
            this._chkHRLines.AutoSize = true;
            this._chkHRLines.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkHRLines.Location = new System.Drawing.Point(8, 26);
            this._chkHRLines.Name = "_chkHRLines";
            this._chkHRLines.Size = new System.Drawing.Size(87, 24);
            this._chkHRLines.TabIndex = 21;
            this._chkHRLines.Text = "H-R lines";
            // 
            // _groupY
            // 
            this._groupY.Controls.Add(this._rdoYeu);
            this._groupY.Controls.Add(this._rdoYOff);
            this._groupY.Controls.Add(this._rdoYPercent);
            this._groupY.Location = new System.Drawing.Point(11, 241);
            this._groupY.Name = "_groupY";
            this._groupY.Padding = new System.Windows.Forms.Padding(5);
            this._groupY.Size = new System.Drawing.Size(319, 88);
            this._groupY.TabIndex = 32;
            this._groupY.TabStop = false;
            this._groupY.Text = "Y Axis";
            // 
            // _groupX
            // 
            this._groupX.Controls.Add(this._rdoXAxisSamples);
            this._groupX.Controls.Add(this._rdoXAxisOff);
            this._groupX.Controls.Add(this._rdoXAxisPercent);
            this._groupX.Location = new System.Drawing.Point(11, 147);
            this._groupX.Name = "_groupX";
            this._groupX.Padding = new System.Windows.Forms.Padding(5);
            this._groupX.Size = new System.Drawing.Size(319, 88);
            this._groupX.TabIndex = 33;
            this._groupX.TabStop = false;
            this._groupX.Text = "X Axis";
            // 
            // _chkScaleHeight
            // 
            this._chkScaleHeight.AutoSize = true;
            this._chkScaleHeight.Checked = true;
            this._chkScaleHeight.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkScaleHeight.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkScaleHeight.Location = new System.Drawing.Point(17, 365);
            this._chkScaleHeight.Name = "_chkScaleHeight";
            this._chkScaleHeight.Size = new System.Drawing.Size(146, 24);
            this._chkScaleHeight.TabIndex = 34;
            this._chkScaleHeight.Text = "Auto Scale Height";
            // 
            // _groupLines
            // 
            this._groupLines.Controls.Add(this._lblThickness);
            this._groupLines.Controls.Add(this._numThickness);
            this._groupLines.Controls.Add(this._chkHRLines);
            this._groupLines.Controls.Add(this._chkVRLines);
            this._groupLines.Controls.Add(this._chkAlignmentHeight);
            this._groupLines.Location = new System.Drawing.Point(12, 12);
            this._groupLines.Name = "_groupLines";
            this._groupLines.Padding = new System.Windows.Forms.Padding(5);
            this._groupLines.Size = new System.Drawing.Size(319, 129);
            this._groupLines.TabIndex = 35;
            this._groupLines.TabStop = false;
            this._groupLines.Text = "Lines";
            // 
            // _lblThickness
            // 
            this._lblThickness.AutoSize = true;
            this._lblThickness.Location = new System.Drawing.Point(8, 88);
            this._lblThickness.Name = "_lblThickness";
            this._lblThickness.Size = new System.Drawing.Size(73, 20);
            this._lblThickness.TabIndex = 25;
            this._lblThickness.Text = "Thickness";
            // 
            // _numThickness
            // 
            this._numThickness.Location = new System.Drawing.Point(87, 86);
            this._numThickness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._numThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._numThickness.Name = "_numThickness";
            this._numThickness.Size = new System.Drawing.Size(41, 25);
            this._numThickness.TabIndex = 24;
            this._numThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this._numThickness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // CurveDisplayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(342, 466);
            this.Controls.Add(this._groupLines);
            this.Controls.Add(this._chkScaleHeight);
            this.Controls.Add(this._groupX);
            this.Controls.Add(this._groupY);
            this.Controls.Add(this._chkXAxisGrid);
            this.Controls.Add(this._btnSave);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._chkYAxisGrid);
            this.Font = new System.Drawing.Font("Trebuchet MS", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CurveDisplayForm";
            this.Text = "Curve Display Settings";
            this._groupY.ResumeLayout(false);
            this._groupY.PerformLayout();
            this._groupX.ResumeLayout(false);
            this._groupX.PerformLayout();
            this._groupLines.ResumeLayout(false);
            this._groupLines.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numThickness)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _chkXAxisGrid;
        private System.Windows.Forms.RadioButton _rdoXAxisSamples;
        private System.Windows.Forms.RadioButton _rdoXAxisOff;
        private System.Windows.Forms.RadioButton _rdoXAxisPercent;
        private System.Windows.Forms.RadioButton _rdoYeu;
        private System.Windows.Forms.RadioButton _rdoYOff;
        private System.Windows.Forms.RadioButton _rdoYPercent;
        private System.Windows.Forms.CheckBox _chkAlignmentHeight;
        private System.Windows.Forms.Button _btnSave;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.CheckBox _chkYAxisGrid;
        private System.Windows.Forms.CheckBox _chkVRLines;
        private System.Windows.Forms.CheckBox _chkHRLines;
        private System.Windows.Forms.GroupBox _groupY;
        private System.Windows.Forms.GroupBox _groupX;
        private System.Windows.Forms.CheckBox _chkScaleHeight;
        private System.Windows.Forms.GroupBox _groupLines;
        private System.Windows.Forms.Label _lblThickness;
        private System.Windows.Forms.NumericUpDown _numThickness;
    }
}
