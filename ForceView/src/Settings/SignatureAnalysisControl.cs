/*
 * A Windows Forms settings panel for signature analysis, with fields for alignment height and
 * slope, peak and region switches, horizontal and vertical cutoff limits, samples to average and
 * target recalculation. The constructor lays out every child control first and only then creates a
 * SignatureAnalysisController bound to this panel, which the Controller property returns. When the
 * font changes, heading labels are re-fonted as underlined and the limit labels as smaller regular
 * text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Controller;
using Talrenix.Cfm;

namespace ForceView.Settings
{
    public class SignatureAnalysisControl : UserControl, IController
    {
        /// <summary>
        /// Set once in the constructor and never replaced, so Controller returns the same instance
        /// for the control's lifetime.
        /// </summary>
        SignatureAnalysisController _c;
        private System.ComponentModel.IContainer components;

        #region private control members from InitializeComponent
        private System.Windows.Forms.Label _lblVCutoff;
        private System.Windows.Forms.Label _lblVRegion;
        private System.Windows.Forms.Label _lblHLimit2;
        private System.Windows.Forms.Label _lblHLimit1;
        private System.Windows.Forms.Label _lblHCutoff;
        private System.Windows.Forms.Label _lblHRegion;
        private System.Windows.Forms.ComboBox _cbSlope;
        private System.Windows.Forms.Label _lblSlope;
        private System.Windows.Forms.Label _lblHeight;
        private System.Windows.Forms.Label _lblAlignment;
        private System.Windows.Forms.NumericUpDown _numHCutoff2;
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
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label _lblVerticalUnits;
        #endregion

        public ControllerBase Controller { get { return _c; } }

        public SignatureAnalysisControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so any child control the controller reaches through
            // this panel already exists.
            _c = new SignatureAnalysisController(this);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // Section headings get an underlined copy of the new control font.
            Control[] lctrs = new Control[] { _lblAlignment, _lblHRegion, 
                _lblVRegion, _lblPeak };

            SettingsForm.DisposeFonts(lctrs);   // get rid of any old fonts

            Font lfntTemp = new Font(this.Font, FontStyle.Underline);

            SettingsForm.SetFonts(lfntTemp, lctrs);  // and set the new one...

            lctrs = new Control[] { _lblHLimit1, _lblHLimit2, _lblVLimit1, _lblVLimit2 };

            SettingsForm.DisposeFonts(lctrs);

            // Limit labels use the same face two points smaller, so the designer's 10 pt font
            // gives 8 pt; a control font of 2 pt or less would give a non-positive size, which the
            // Font constructor rejects.
            lfntTemp = new Font(this.Font.Name, 
                this.Font.Size - 2, FontStyle.Regular);

            SettingsForm.SetFonts(lfntTemp, lctrs);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Child controls added to Controls are released by the base class.
            base.Dispose(disposing);
        }

        /// <summary>
        /// _lblHeightUnits is a local rather than a field, so OnFontChanged cannot re-font it.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblVCutoff = new System.Windows.Forms.Label();
            this._lblVRegion = new System.Windows.Forms.Label();
            this._lblHLimit2 = new System.Windows.Forms.Label();
            this._lblHLimit1 = new System.Windows.Forms.Label();
            this._lblHCutoff = new System.Windows.Forms.Label();
            this._lblHRegion = new System.Windows.Forms.Label();
            this._cbSlope = new System.Windows.Forms.ComboBox();
            this._lblSlope = new System.Windows.Forms.Label();
            this._lblHeight = new System.Windows.Forms.Label();
            this._lblAlignment = new System.Windows.Forms.Label();
            this._numHCutoff2 = new System.Windows.Forms.NumericUpDown();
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
            this._numVCutoff2 = new System.Windows.Forms.NumericUpDown();
            this._numVCutoff1 = new System.Windows.Forms.NumericUpDown();
            this._lblVLimit2 = new System.Windows.Forms.Label();
            this._lblVLimit1 = new System.Windows.Forms.Label();
            this._numTRecalc = new System.Windows.Forms.NumericUpDown();
            this._lblTargRecalc = new System.Windows.Forms.Label();
            this._pnl3g1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this._lblVerticalUnits = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numHCutoff2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numHCutoff1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numHeight)).BeginInit();
            this._pnl3g.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numSamples)).BeginInit();
            this._pnlAdv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numVCutoff2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numVCutoff1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numTRecalc)).BeginInit();
            this._pnl3g1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblHeightUnits
            // 
            System.Windows.Forms.Label _lblHeightUnits = new System.Windows.Forms.Label();
            _lblHeightUnits.AutoSize = true;
            _lblHeightUnits.BackColor = System.Drawing.SystemColors.Control;
            _lblHeightUnits.Location = new System.Drawing.Point(179, 29);
            _lblHeightUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            _lblHeightUnits.Name = "lblHeightUnits";
            _lblHeightUnits.Size = new System.Drawing.Size(16, 18);
            _lblHeightUnits.TabIndex = 3;
            _lblHeightUnits.Text = "%";
            // 
            // _lblVCutoff
            // 
            this._lblVCutoff.AutoSize = true;
            this._lblVCutoff.BackColor = System.Drawing.SystemColors.Control;
            this._lblVCutoff.Location = new System.Drawing.Point(249, 69);
            this._lblVCutoff.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblVCutoff.Name = "_lblVCutoff";
            this._lblVCutoff.Size = new System.Drawing.Size(48, 18);
            this._lblVCutoff.TabIndex = 21;
            this._lblVCutoff.Text = "Cutoff";
            // 
            // _lblVRegion
            // 
            this._lblVRegion.AutoSize = true;
            this._lblVRegion.BackColor = System.Drawing.SystemColors.Control;
            this._lblVRegion.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblVRegion.Location = new System.Drawing.Point(231, 13);
            this._lblVRegion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblVRegion.Name = "_lblVRegion";
            this._lblVRegion.Size = new System.Drawing.Size(124, 22);
            this._lblVRegion.TabIndex = 17;
            this._lblVRegion.Text = "Vertical Region:";
            // 
            // _lblHLimit2
            // 
            this._lblHLimit2.AutoSize = true;
            this._lblHLimit2.BackColor = System.Drawing.SystemColors.Control;
            this._lblHLimit2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHLimit2.Location = new System.Drawing.Point(410, 32);
            this._lblHLimit2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblHLimit2.Name = "_lblHLimit2";
            this._lblHLimit2.Size = new System.Drawing.Size(55, 18);
            this._lblHLimit2.TabIndex = 13;
            this._lblHLimit2.Text = "Limit 2:";
            // 
            // _lblHLimit1
            // 
            this._lblHLimit1.AutoSize = true;
            this._lblHLimit1.BackColor = System.Drawing.SystemColors.Control;
            this._lblHLimit1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHLimit1.Location = new System.Drawing.Point(368, 32);
            this._lblHLimit1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblHLimit1.Name = "_lblHLimit1";
            this._lblHLimit1.Size = new System.Drawing.Size(55, 18);
            this._lblHLimit1.TabIndex = 12;
            this._lblHLimit1.Text = "Limit 1:";
            // 
            // _lblHCutoff
            // 
            this._lblHCutoff.AutoSize = true;
            this._lblHCutoff.BackColor = System.Drawing.SystemColors.Control;
            this._lblHCutoff.Location = new System.Drawing.Point(249, 52);
            this._lblHCutoff.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblHCutoff.Name = "_lblHCutoff";
            this._lblHCutoff.Size = new System.Drawing.Size(48, 18);
            this._lblHCutoff.TabIndex = 14;
            this._lblHCutoff.Text = "Cutoff";
            // 
            // _lblHRegion
            //
            this._lblHRegion.AutoSize = true;
            this._lblHRegion.BackColor = System.Drawing.SystemColors.Control;
            this._lblHRegion.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHRegion.Location = new System.Drawing.Point(231, 0);
            this._lblHRegion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblHRegion.Name = "_lblHRegion";
            this._lblHRegion.Size = new System.Drawing.Size(142, 22);
            this._lblHRegion.TabIndex = 10;
            this._lblHRegion.Text = "Horizontal Region:";
            // 
            // _cbSlope
            // 
            this._cbSlope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSlope.FormattingEnabled = true;
            this._cbSlope.Location = new System.Drawing.Point(93, 54);
            this._cbSlope.Margin = new System.Windows.Forms.Padding(2);
            this._cbSlope.Name = "_cbSlope";
            this._cbSlope.Size = new System.Drawing.Size(103, 26);
            this._cbSlope.TabIndex = 5;
            // 
            // _lblSlope
            // 
            this._lblSlope.AutoSize = true;
            this._lblSlope.BackColor = System.Drawing.SystemColors.Control;
            this._lblSlope.Location = new System.Drawing.Point(20, 56);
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
            this._lblHeight.Location = new System.Drawing.Point(20, 30);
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
            this._lblAlignment.Location = new System.Drawing.Point(2, 0);
            this._lblAlignment.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblAlignment.Name = "_lblAlignment";
            this._lblAlignment.Size = new System.Drawing.Size(86, 22);
            this._lblAlignment.TabIndex = 0;
            this._lblAlignment.Text = "Alignment:";
            // 
            // _numHCutoff2
            // 
            this._numHCutoff2.Location = new System.Drawing.Point(409, 50);
            this._numHCutoff2.Margin = new System.Windows.Forms.Padding(2);
            this._numHCutoff2.Name = "_numHCutoff2";
            this._numHCutoff2.Size = new System.Drawing.Size(42, 23);
            this._numHCutoff2.TabIndex = 16;
            this._numHCutoff2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numHCutoff1
            // 
            this._numHCutoff1.Location = new System.Drawing.Point(367, 50);
            this._numHCutoff1.Margin = new System.Windows.Forms.Padding(2);
            this._numHCutoff1.Name = "_numHCutoff1";
            this._numHCutoff1.Size = new System.Drawing.Size(42, 23);
            this._numHCutoff1.TabIndex = 15;
            this._numHCutoff1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numHeight
            // 
            this._numHeight.Location = new System.Drawing.Point(137, 29);
            this._numHeight.Margin = new System.Windows.Forms.Padding(2);
            this._numHeight.Name = "_numHeight";
            this._numHeight.Size = new System.Drawing.Size(42, 23);
            this._numHeight.TabIndex = 2;
            this._numHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _pnl3g
            // 
            this._pnl3g.Controls.Add(this._numSamples);
            this._pnl3g.Controls.Add(this._lblSamples);
            this._pnl3g.Location = new System.Drawing.Point(6, 66);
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
            this._chkHRegion.Location = new System.Drawing.Point(252, 28);
            this._chkHRegion.Margin = new System.Windows.Forms.Padding(2);
            this._chkHRegion.Name = "_chkHRegion";
            this._chkHRegion.Size = new System.Drawing.Size(77, 22);
            this._chkHRegion.TabIndex = 28;
            this._chkHRegion.Text = "Enabled";
            this._chkHRegion.UseVisualStyleBackColor = false;
            // 
            // _chkVRegion
            // 
            this._chkVRegion.AutoSize = true;
            this._chkVRegion.BackColor = System.Drawing.SystemColors.Control;
            this._chkVRegion.Location = new System.Drawing.Point(252, 45);
            this._chkVRegion.Margin = new System.Windows.Forms.Padding(2);
            this._chkVRegion.Name = "_chkVRegion";
            this._chkVRegion.Size = new System.Drawing.Size(77, 22);
            this._chkVRegion.TabIndex = 29;
            this._chkVRegion.Text = "Enabled";
            this._chkVRegion.UseVisualStyleBackColor = false;
            // 
            // _chkPeak
            // 
            this._chkPeak.AutoSize = true;
            this._chkPeak.BackColor = System.Drawing.SystemColors.Control;
            this._chkPeak.Location = new System.Drawing.Point(23, 45);
            this._chkPeak.Margin = new System.Windows.Forms.Padding(2);
            this._chkPeak.Name = "_chkPeak";
            this._chkPeak.Size = new System.Drawing.Size(77, 22);
            this._chkPeak.TabIndex = 27;
            this._chkPeak.Text = "Enabled";
            this._chkPeak.UseVisualStyleBackColor = false;
            // 
            // _lblPeak
            // 
            this._lblPeak.AutoSize = true;
            this._lblPeak.BackColor = System.Drawing.SystemColors.Control;
            this._lblPeak.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPeak.Location = new System.Drawing.Point(2, 13);
            this._lblPeak.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblPeak.Name = "_lblPeak";
            this._lblPeak.Size = new System.Drawing.Size(50, 22);
            this._lblPeak.TabIndex = 26;
            this._lblPeak.Text = "Peak:";
            // 
            // _pnlAdv
            // 
            this._pnlAdv.Controls.Add(this._pnl3g);
            this._pnlAdv.Controls.Add(this._chkVRegion);
            this._pnlAdv.Controls.Add(this._chkPeak);
            this._pnlAdv.Controls.Add(this._lblPeak);
            this._pnlAdv.Controls.Add(this._lblVCutoff);
            this._pnlAdv.Controls.Add(this._lblVRegion);
            this._pnlAdv.Location = new System.Drawing.Point(0, 93);
            this._pnlAdv.Name = "_pnlAdv";
            this._pnlAdv.Size = new System.Drawing.Size(358, 116);
            this._pnlAdv.TabIndex = 31;
            // 
            // _numVCutoff2
            // 
            this._numVCutoff2.Location = new System.Drawing.Point(409, 160);
            this._numVCutoff2.Margin = new System.Windows.Forms.Padding(2);
            this._numVCutoff2.Name = "_numVCutoff2";
            this._numVCutoff2.Size = new System.Drawing.Size(42, 23);
            this._numVCutoff2.TabIndex = 35;
            this._numVCutoff2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numVCutoff1
            // 
            this._numVCutoff1.Location = new System.Drawing.Point(367, 160);
            this._numVCutoff1.Margin = new System.Windows.Forms.Padding(2);
            this._numVCutoff1.Name = "_numVCutoff1";
            this._numVCutoff1.Size = new System.Drawing.Size(42, 23);
            this._numVCutoff1.TabIndex = 34;
            this._numVCutoff1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblVLimit2
            // 
            this._lblVLimit2.AutoSize = true;
            this._lblVLimit2.BackColor = System.Drawing.SystemColors.Control;
            this._lblVLimit2.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblVLimit2.Location = new System.Drawing.Point(406, 142);
            this._lblVLimit2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblVLimit2.Name = "_lblVLimit2";
            this._lblVLimit2.Size = new System.Drawing.Size(55, 18);
            this._lblVLimit2.TabIndex = 33;
            this._lblVLimit2.Text = "Limit 2:";
            // 
            // _lblVLimit1
            // 
            this._lblVLimit1.AutoSize = true;
            this._lblVLimit1.BackColor = System.Drawing.SystemColors.Control;
            this._lblVLimit1.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblVLimit1.Location = new System.Drawing.Point(364, 142);
            this._lblVLimit1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblVLimit1.Name = "_lblVLimit1";
            this._lblVLimit1.Size = new System.Drawing.Size(55, 18);
            this._lblVLimit1.TabIndex = 32;
            this._lblVLimit1.Text = "Limit 1:";
            // 
            // _numTRecalc
            // 
            this._numTRecalc.Location = new System.Drawing.Point(160, 2);
            this._numTRecalc.Margin = new System.Windows.Forms.Padding(2);
            this._numTRecalc.Name = "_numTRecalc";
            this._numTRecalc.Size = new System.Drawing.Size(42, 23);
            this._numTRecalc.TabIndex = 37;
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
            // _pnl3g1
            // 
            this._pnl3g1.Controls.Add(this._numTRecalc);
            this._pnl3g1.Controls.Add(this._lblTargRecalc);
            this._pnl3g1.Location = new System.Drawing.Point(6, 210);
            this._pnl3g1.Name = "_pnl3g1";
            this._pnl3g1.Size = new System.Drawing.Size(226, 34);
            this._pnl3g1.TabIndex = 38;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Location = new System.Drawing.Point(455, 52);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 18);
            this.label3.TabIndex = 39;
            this.label3.Text = "%";
            // 
            // _lblVerticalUnits
            // 
            this._lblVerticalUnits.AutoSize = true;
            this._lblVerticalUnits.BackColor = System.Drawing.SystemColors.Control;
            this._lblVerticalUnits.Location = new System.Drawing.Point(455, 162);
            this._lblVerticalUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblVerticalUnits.Name = "_lblVerticalUnits";
            this._lblVerticalUnits.Size = new System.Drawing.Size(16, 18);
            this._lblVerticalUnits.TabIndex = 40;
            this._lblVerticalUnits.Text = "%";
            // 
            // SignatureAnalysisControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lblVerticalUnits);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._pnl3g1);
            this.Controls.Add(this._numVCutoff2);
            this.Controls.Add(this._numVCutoff1);
            this.Controls.Add(this._lblVLimit2);
            this.Controls.Add(this._lblVLimit1);
            this.Controls.Add(this._pnlAdv);
            this.Controls.Add(this._chkHRegion);
            this.Controls.Add(this._lblHCutoff);
            this.Controls.Add(this._numHeight);
            this.Controls.Add(this._numHCutoff2);
            this.Controls.Add(this._numHCutoff1);
            this.Controls.Add(_lblHeightUnits);
            this.Controls.Add(this._lblHLimit2);
            this.Controls.Add(this._lblHLimit1);
            this.Controls.Add(this._lblHRegion);
            this.Controls.Add(this._cbSlope);
            this.Controls.Add(this._lblSlope);
            this.Controls.Add(this._lblHeight);
            this.Controls.Add(this._lblAlignment);
            this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SignatureAnalysisControl";
            this.Size = new System.Drawing.Size(482, 249);
            ((System.ComponentModel.ISupportInitialize)(this._numHCutoff2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numHCutoff1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numHeight)).EndInit();
            this._pnl3g.ResumeLayout(false);
            this._pnl3g.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numSamples)).EndInit();
            this._pnlAdv.ResumeLayout(false);
            this._pnlAdv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numVCutoff2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numVCutoff1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numTRecalc)).EndInit();
            this._pnl3g1.ResumeLayout(false);
            this._pnl3g1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
