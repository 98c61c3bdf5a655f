namespace ForceView.Settings
{
    partial class RegionAnalysisControl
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
            System.Windows.Forms.Label lblHUnits;
            this._lblVCutoff = new System.Windows.Forms.Label();
            this._lblVRegion = new System.Windows.Forms.Label();
            this._lblHLimit1 = new System.Windows.Forms.Label();
            this._lblHRegion = new System.Windows.Forms.Label();
            this._cbSlope = new System.Windows.Forms.ComboBox();
            this._lblSlope = new System.Windows.Forms.Label();
            this._lblHeight = new System.Windows.Forms.Label();
            this._lblAlignment = new System.Windows.Forms.Label();
            this._numHCutoff1 = new System.Windows.Forms.NumericUpDown();
            this._numHeight = new System.Windows.Forms.NumericUpDown();
            this._pnl3g = new System.Windows.Forms.Panel();
            this._numSamples = new System.Windows.Forms.NumericUpDown();
            this._lblSamples = new System.Windows.Forms.Label();
            this._chkHRegion = new System.Windows.Forms.CheckBox();
            this._chkVRegion = new System.Windows.Forms.CheckBox();
            this._chkPeak = new System.Windows.Forms.CheckBox();
            this._lblPeak = new System.Windows.Forms.Label();
            this._pnlAdv = new System.Windows.Forms.Panel();
            this._lblHLimit2 = new System.Windows.Forms.Label();
            this._pnl3g1 = new System.Windows.Forms.Panel();
            this._numTRecalc = new System.Windows.Forms.NumericUpDown();
            this._lblTargRecalc = new System.Windows.Forms.Label();
            this._numHCutoff2 = new System.Windows.Forms.NumericUpDown();
            this._numVCutoff2 = new System.Windows.Forms.NumericUpDown();
            this._numVCutoff1 = new System.Windows.Forms.NumericUpDown();
            this._lblVLimit2 = new System.Windows.Forms.Label();
            this._lblVLimit1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            lblHUnits = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numHCutoff1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numHeight)).BeginInit();
            this._pnl3g.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numSamples)).BeginInit();
            this._pnlAdv.SuspendLayout();
            this._pnl3g1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numTRecalc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numHCutoff2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numVCutoff2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numVCutoff1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHUnits
            // 
            lblHUnits.AutoSize = true;
            lblHUnits.BackColor = System.Drawing.SystemColors.Control;
            lblHUnits.Location = new System.Drawing.Point(322, 41);
            lblHUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblHUnits.Name = "lblHeightUnits";
            lblHUnits.Size = new System.Drawing.Size(16, 18);
            lblHUnits.TabIndex = 3;
            lblHUnits.Text = "%";
            // 
            // _lblVCutoff
            // 
            this._lblVCutoff.AutoSize = true;
            this._lblVCutoff.BackColor = System.Drawing.SystemColors.Control;
            this._lblVCutoff.Location = new System.Drawing.Point(20, 131);
            this._lblVCutoff.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblVCutoff.Name = "_lblVCutoff";
            this._lblVCutoff.Size = new System.Drawing.Size(48, 18);
            this._lblVCutoff.TabIndex = 13;
            this._lblVCutoff.Text = "Cutoff";
            // 
            // _lblVRegion
            // 
            this._lblVRegion.AutoSize = true;
            this._lblVRegion.BackColor = System.Drawing.SystemColors.Control;
            this._lblVRegion.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblVRegion.Location = new System.Drawing.Point(390, 18);
            this._lblVRegion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblVRegion.Name = "_lblVRegion";
            this._lblVRegion.Size = new System.Drawing.Size(77, 22);
            this._lblVRegion.TabIndex = 0;
            this._lblVRegion.Text = "Region 1:";
            // 
            // _lblHLimit1
            // 
            this._lblHLimit1.AutoSize = true;
            this._lblHLimit1.BackColor = System.Drawing.SystemColors.Control;
            this._lblHLimit1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHLimit1.Location = new System.Drawing.Point(300, 111);
            this._lblHLimit1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblHLimit1.Name = "_lblHLimit1";
            this._lblHLimit1.Size = new System.Drawing.Size(37, 18);
            this._lblHLimit1.TabIndex = 10;
            this._lblHLimit1.Text = "CO-3";
            // 
            // _lblHRegion
            // 
            this._lblHRegion.AutoSize = true;
            this._lblHRegion.BackColor = System.Drawing.SystemColors.Control;
            this._lblHRegion.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHRegion.Location = new System.Drawing.Point(390, 70);
            this._lblHRegion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblHRegion.Name = "_lblHRegion";
            this._lblHRegion.Size = new System.Drawing.Size(77, 22);
            this._lblHRegion.TabIndex = 2;
            this._lblHRegion.Text = "Region 2:";
            // 
            // _cbSlope
            // 
            this._cbSlope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSlope.FormattingEnabled = true;
            this._cbSlope.Location = new System.Drawing.Point(232, 66);
            this._cbSlope.Margin = new System.Windows.Forms.Padding(2);
            this._cbSlope.Name = "_cbSlope";
            this._cbSlope.Size = new System.Drawing.Size(103, 26);
            this._cbSlope.TabIndex = 5;
            this._cbSlope.TabStop = false;
            // 
            // _lblSlope
            // 
            this._lblSlope.AutoSize = true;
            this._lblSlope.BackColor = System.Drawing.SystemColors.Control;
            this._lblSlope.Location = new System.Drawing.Point(159, 68);
            this._lblSlope.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSlope.Name = "_lblSlope";
            this._lblSlope.Size = new System.Drawing.Size(47, 18);
            this._lblSlope.TabIndex = 4;
            this._lblSlope.Text = "Slope:";
            // 
            // _lblHeight
            // 
            this._lblHeight.AutoSize = true;
            this._lblHeight.BackColor = System.Drawing.SystemColors.Control;
            this._lblHeight.Location = new System.Drawing.Point(159, 42);
            this._lblHeight.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblHeight.Name = "_lblHeight";
            this._lblHeight.Size = new System.Drawing.Size(55, 18);
            this._lblHeight.TabIndex = 1;
            this._lblHeight.Text = "Height:";
            // 
            // _lblAlignment
            // 
            this._lblAlignment.AutoSize = true;
            this._lblAlignment.BackColor = System.Drawing.SystemColors.Control;
            this._lblAlignment.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAlignment.Location = new System.Drawing.Point(141, 12);
            this._lblAlignment.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblAlignment.Name = "_lblAlignment";
            this._lblAlignment.Size = new System.Drawing.Size(86, 22);
            this._lblAlignment.TabIndex = 0;
            this._lblAlignment.Text = "Alignment:";
            // 
            // _numHCutoff1
            // 
            this._numHCutoff1.Location = new System.Drawing.Point(362, 11);
            this._numHCutoff1.Margin = new System.Windows.Forms.Padding(2);
            this._numHCutoff1.Name = "_numHCutoff1";
            this._numHCutoff1.Size = new System.Drawing.Size(42, 23);
            this._numHCutoff1.TabIndex = 11;
            this._numHCutoff1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numHeight
            // 
            this._numHeight.Location = new System.Drawing.Point(276, 41);
            this._numHeight.Margin = new System.Windows.Forms.Padding(2);
            this._numHeight.Name = "_numHeight";
            this._numHeight.Size = new System.Drawing.Size(42, 23);
            this._numHeight.TabIndex = 2;
            this._numHeight.TabStop = false;
            this._numHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _pnl3g
            // 
            this._pnl3g.Controls.Add(this._numSamples);
            this._pnl3g.Controls.Add(this._lblSamples);
            this._pnl3g.Location = new System.Drawing.Point(192, 65);
            this._pnl3g.Name = "_pnl3g";
            this._pnl3g.Size = new System.Drawing.Size(191, 38);
            this._pnl3g.TabIndex = 30;
            // 
            // _numSamples
            // 
            this._numSamples.Location = new System.Drawing.Point(131, 1);
            this._numSamples.Margin = new System.Windows.Forms.Padding(2);
            this._numSamples.Name = "_numSamples";
            this._numSamples.Size = new System.Drawing.Size(42, 23);
            this._numSamples.TabIndex = 9;
            this._numSamples.TabStop = false;
            this._numSamples.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblSamples
            // 
            this._lblSamples.AutoSize = true;
            this._lblSamples.BackColor = System.Drawing.SystemColors.Control;
            this._lblSamples.Location = new System.Drawing.Point(14, 3);
            this._lblSamples.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSamples.Name = "_lblSamples";
            this._lblSamples.Size = new System.Drawing.Size(111, 18);
            this._lblSamples.TabIndex = 8;
            this._lblSamples.Text = "Samples to avg.:";
            // 
            // _chkHRegion
            // 
            this._chkHRegion.AutoSize = true;
            this._chkHRegion.BackColor = System.Drawing.SystemColors.Control;
            this._chkHRegion.Location = new System.Drawing.Point(394, 102);
            this._chkHRegion.Margin = new System.Windows.Forms.Padding(2);
            this._chkHRegion.Name = "_chkHRegion";
            this._chkHRegion.Size = new System.Drawing.Size(77, 22);
            this._chkHRegion.TabIndex = 3;
            this._chkHRegion.Text = "Enabled";
            this._chkHRegion.UseVisualStyleBackColor = false;
            // 
            // _chkVRegion
            // 
            this._chkVRegion.AutoSize = true;
            this._chkVRegion.BackColor = System.Drawing.SystemColors.Control;
            this._chkVRegion.Location = new System.Drawing.Point(394, 42);
            this._chkVRegion.Margin = new System.Windows.Forms.Padding(2);
            this._chkVRegion.Name = "_chkVRegion";
            this._chkVRegion.Size = new System.Drawing.Size(77, 22);
            this._chkVRegion.TabIndex = 1;
            this._chkVRegion.Text = "Enabled";
            this._chkVRegion.UseVisualStyleBackColor = false;
            // 
            // _chkPeak
            // 
            this._chkPeak.AutoSize = true;
            this._chkPeak.BackColor = System.Drawing.SystemColors.Control;
            this._chkPeak.Location = new System.Drawing.Point(23, 42);
            this._chkPeak.Margin = new System.Windows.Forms.Padding(2);
            this._chkPeak.Name = "_chkPeak";
            this._chkPeak.Size = new System.Drawing.Size(77, 22);
            this._chkPeak.TabIndex = 5;
            this._chkPeak.Text = "Enabled";
            this._chkPeak.UseVisualStyleBackColor = false;
            // 
            // _lblPeak
            // 
            this._lblPeak.AutoSize = true;
            this._lblPeak.BackColor = System.Drawing.SystemColors.Control;
            this._lblPeak.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak.Location = new System.Drawing.Point(19, 12);
            this._lblPeak.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblPeak.Name = "_lblPeak";
            this._lblPeak.Size = new System.Drawing.Size(50, 22);
            this._lblPeak.TabIndex = 4;
            this._lblPeak.Text = "Peak:";
            // 
            // _pnlAdv
            // 
            this._pnlAdv.Controls.Add(this._lblHLimit2);
            this._pnlAdv.Controls.Add(this._pnl3g);
            this._pnlAdv.Controls.Add(this._pnl3g1);
            this._pnlAdv.Controls.Add(this._numHCutoff1);
            this._pnlAdv.Location = new System.Drawing.Point(23, 185);
            this._pnlAdv.Name = "_pnlAdv";
            this._pnlAdv.Size = new System.Drawing.Size(625, 106);
            this._pnlAdv.TabIndex = 0;
            // 
            // _lblHLimit2
            // 
            this._lblHLimit2.AutoSize = true;
            this._lblHLimit2.BackColor = System.Drawing.SystemColors.Control;
            this._lblHLimit2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHLimit2.Location = new System.Drawing.Point(287, 17);
            this._lblHLimit2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblHLimit2.Name = "_lblHLimit2";
            this._lblHLimit2.Size = new System.Drawing.Size(25, 18);
            this._lblHLimit2.TabIndex = 36;
            this._lblHLimit2.Text = "M3";
            // 
            // _pnl3g1
            // 
            this._pnl3g1.Controls.Add(this._numTRecalc);
            this._pnl3g1.Controls.Add(this._lblTargRecalc);
            this._pnl3g1.Location = new System.Drawing.Point(3, 10);
            this._pnl3g1.Name = "_pnl3g1";
            this._pnl3g1.Size = new System.Drawing.Size(226, 34);
            this._pnl3g1.TabIndex = 38;
            // 
            // _numTRecalc
            // 
            this._numTRecalc.Location = new System.Drawing.Point(160, 2);
            this._numTRecalc.Margin = new System.Windows.Forms.Padding(2);
            this._numTRecalc.Name = "_numTRecalc";
            this._numTRecalc.Size = new System.Drawing.Size(42, 23);
            this._numTRecalc.TabIndex = 37;
            this._numTRecalc.TabStop = false;
            this._numTRecalc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblTargRecalc
            // 
            this._lblTargRecalc.AutoSize = true;
            this._lblTargRecalc.BackColor = System.Drawing.SystemColors.Control;
            this._lblTargRecalc.Location = new System.Drawing.Point(14, 4);
            this._lblTargRecalc.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblTargRecalc.Name = "_lblTargRecalc";
            this._lblTargRecalc.Size = new System.Drawing.Size(142, 18);
            this._lblTargRecalc.TabIndex = 36;
            this._lblTargRecalc.Text = "Target Recalculation:";
            // 
            // _numHCutoff2
            // 
            this._numHCutoff2.Location = new System.Drawing.Point(303, 131);
            this._numHCutoff2.Margin = new System.Windows.Forms.Padding(2);
            this._numHCutoff2.Name = "_numHCutoff2";
            this._numHCutoff2.Size = new System.Drawing.Size(42, 23);
            this._numHCutoff2.TabIndex = 39;
            this._numHCutoff2.TabStop = false;
            this._numHCutoff2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numVCutoff2
            // 
            this._numVCutoff2.Location = new System.Drawing.Point(201, 129);
            this._numVCutoff2.Margin = new System.Windows.Forms.Padding(2);
            this._numVCutoff2.Name = "_numVCutoff2";
            this._numVCutoff2.Size = new System.Drawing.Size(42, 23);
            this._numVCutoff2.TabIndex = 9;
            this._numVCutoff2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numVCutoff1
            // 
            this._numVCutoff1.Location = new System.Drawing.Point(99, 129);
            this._numVCutoff1.Margin = new System.Windows.Forms.Padding(2);
            this._numVCutoff1.Name = "_numVCutoff1";
            this._numVCutoff1.Size = new System.Drawing.Size(42, 23);
            this._numVCutoff1.TabIndex = 7;
            this._numVCutoff1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblVLimit2
            // 
            this._lblVLimit2.AutoSize = true;
            this._lblVLimit2.BackColor = System.Drawing.SystemColors.Control;
            this._lblVLimit2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblVLimit2.Location = new System.Drawing.Point(198, 111);
            this._lblVLimit2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblVLimit2.Name = "_lblVLimit2";
            this._lblVLimit2.Size = new System.Drawing.Size(37, 18);
            this._lblVLimit2.TabIndex = 8;
            this._lblVLimit2.Text = "CO-2";
            // 
            // _lblVLimit1
            // 
            this._lblVLimit1.AutoSize = true;
            this._lblVLimit1.BackColor = System.Drawing.SystemColors.Control;
            this._lblVLimit1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblVLimit1.Location = new System.Drawing.Point(96, 111);
            this._lblVLimit1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblVLimit1.Name = "_lblVLimit1";
            this._lblVLimit1.Size = new System.Drawing.Size(37, 18);
            this._lblVLimit1.TabIndex = 6;
            this._lblVLimit1.Text = "CO-1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(145, 131);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 18);
            this.label1.TabIndex = 14;
            this.label1.Text = "%";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Location = new System.Drawing.Point(247, 131);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 18);
            this.label2.TabIndex = 15;
            this.label2.Text = "%";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Location = new System.Drawing.Point(349, 131);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 18);
            this.label3.TabIndex = 16;
            this.label3.Text = "%";
            // 
            // RegionAnalysisControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._numHCutoff2);
            this.Controls.Add(this._cbSlope);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._lblAlignment);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._lblHeight);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._chkVRegion);
            this.Controls.Add(this._lblSlope);
            this.Controls.Add(this._chkPeak);
            this.Controls.Add(lblHUnits);
            this.Controls.Add(this._lblPeak);
            this.Controls.Add(this._numHeight);
            this.Controls.Add(this._numVCutoff2);
            this.Controls.Add(this._lblVCutoff);
            this.Controls.Add(this._lblVRegion);
            this.Controls.Add(this._numVCutoff1);
            this.Controls.Add(this._lblVLimit2);
            this.Controls.Add(this._lblVLimit1);
            this.Controls.Add(this._pnlAdv);
            this.Controls.Add(this._chkHRegion);
            this.Controls.Add(this._lblHLimit1);
            this.Controls.Add(this._lblHRegion);
            this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "RegionAnalysisControl";
            this.Size = new System.Drawing.Size(479, 219);
            ((System.ComponentModel.ISupportInitialize)(this._numHCutoff1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numHeight)).EndInit();
            this._pnl3g.ResumeLayout(false);
            this._pnl3g.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numSamples)).EndInit();
            this._pnlAdv.ResumeLayout(false);
            this._pnlAdv.PerformLayout();
            this._pnl3g1.ResumeLayout(false);
            this._pnl3g1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numTRecalc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numHCutoff2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numVCutoff2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numVCutoff1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _lblVCutoff;
        private System.Windows.Forms.Label _lblVRegion;
        private System.Windows.Forms.Label _lblHLimit1;
        private System.Windows.Forms.Label _lblHRegion;
        private System.Windows.Forms.ComboBox _cbSlope;
        private System.Windows.Forms.Label _lblSlope;
        private System.Windows.Forms.Label _lblHeight;
        private System.Windows.Forms.Label _lblAlignment;
        private System.Windows.Forms.NumericUpDown _numHCutoff1;
        private System.Windows.Forms.NumericUpDown _numHeight;
        private System.Windows.Forms.Panel _pnl3g;
        private System.Windows.Forms.NumericUpDown _numSamples;
        private System.Windows.Forms.Label _lblSamples;
        private System.Windows.Forms.CheckBox _chkHRegion;
        private System.Windows.Forms.CheckBox _chkVRegion;
        private System.Windows.Forms.CheckBox _chkPeak;
        private System.Windows.Forms.Label _lblPeak;
        private System.Windows.Forms.Panel _pnlAdv;
        private System.Windows.Forms.NumericUpDown _numVCutoff2;
        private System.Windows.Forms.NumericUpDown _numVCutoff1;
        private System.Windows.Forms.Label _lblVLimit2;
        private System.Windows.Forms.Label _lblVLimit1;
        private System.Windows.Forms.NumericUpDown _numTRecalc;
        private System.Windows.Forms.Label _lblTargRecalc;
        private System.Windows.Forms.Panel _pnl3g1;
        private System.Windows.Forms.Label _lblHLimit2;
        private System.Windows.Forms.NumericUpDown _numHCutoff2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

    }
}
