/*
 * A Windows Forms user control that lays out checkboxes and one-decimal spin boxes for peak,
 * vertical region, horizontal region and sigma limit tolerances, along with hidden idle-reset
 * fields. After the layout is built, the constructor creates a SigmaTolerancesController and
 * passes this control to it. The control exposes that controller through IController. When the
 * control's font changes, both heading labels switch to an underlined copy of the new font.
 */
using Talrenix.Cfm.Controller;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ForceView.Settings
{
    public class SigmaTolerancesControl : UserControl, IController
    {
        /// <summary>
        /// Created once in the constructor and returned by Controller.
        /// </summary>
        private SigmaTolerancesController _c;

        #region Designer generated
        private IContainer components;
        private System.Windows.Forms.Label _lblpercent2;
        private System.Windows.Forms.CheckBox _chkVRegion;
        private System.Windows.Forms.CheckBox _chkHRegion;
        private System.Windows.Forms.Label _lblIdleReset;
        private System.Windows.Forms.CheckBox _chkPeak;
        private System.Windows.Forms.Label _lblEnabled;
        private System.Windows.Forms.NumericUpDown _numIdleReset;
        private System.Windows.Forms.Panel _pnl3g;
        private System.Windows.Forms.Label _lblSigmaLimit;
        private System.Windows.Forms.NumericUpDown _numSigmaLimit;
        private System.Windows.Forms.NumericUpDown _numVRegion;
        private System.Windows.Forms.NumericUpDown _numPeak;
        private System.Windows.Forms.Label _lblPeak;
        private System.Windows.Forms.Label _lblMinSigTol;
        private System.Windows.Forms.Label _lblVRegion;
        private System.Windows.Forms.NumericUpDown _numHRegion;
        private System.Windows.Forms.Label _lblHRegion;

        #endregion        
        public ControllerBase Controller { get { return _c; } }

        public SigmaTolerancesControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so every child control exists before the controller
            // is constructed with this control.
            _c = new SigmaTolerancesController(this);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            _lblEnabled.Font.Dispose();
            _lblMinSigTol.Font.Dispose();

            // One underlined font built from the control's current font is shared by both
            // headings, so they keep the family and size of the rest of the control.
            Font newFont = new Font(Font, FontStyle.Underline);
            _lblEnabled.Font = newFont;
            _lblMinSigTol.Font = newFont;
        }

        #region Designer Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not during finalization.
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
            _lblpercent2 = new System.Windows.Forms.Label();
            _chkVRegion = new System.Windows.Forms.CheckBox();
            _chkHRegion = new System.Windows.Forms.CheckBox();
            _lblIdleReset = new System.Windows.Forms.Label();
            _chkPeak = new System.Windows.Forms.CheckBox();
            _lblEnabled = new System.Windows.Forms.Label();
            _numIdleReset = new System.Windows.Forms.NumericUpDown();
            _pnl3g = new System.Windows.Forms.Panel();
            _numVRegion = new System.Windows.Forms.NumericUpDown();
            _numPeak = new System.Windows.Forms.NumericUpDown();
            _lblPeak = new System.Windows.Forms.Label();
            _lblMinSigTol = new System.Windows.Forms.Label();
            _lblVRegion = new System.Windows.Forms.Label();
            _lblSigmaLimit = new System.Windows.Forms.Label();
            _numSigmaLimit = new System.Windows.Forms.NumericUpDown();
            _numHRegion = new System.Windows.Forms.NumericUpDown();
            _lblHRegion = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblIdleUnits;
            System.Windows.Forms.Label lblVRUnits;
            System.Windows.Forms.Label lblPeakUnits;
            System.Windows.Forms.Label lblHRUnits;
            ((System.ComponentModel.ISupportInitialize)(_numIdleReset)).BeginInit();
            _pnl3g.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_numVRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_numPeak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_numSigmaLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_numHRegion)).BeginInit();
            this.SuspendLayout();
            // 
            // lblIdleUnits
            // 
            lblIdleUnits = new System.Windows.Forms.Label();
            lblIdleUnits.AutoSize = true;
            lblIdleUnits.BackColor = System.Drawing.SystemColors.Control;
            lblIdleUnits.Location = new System.Drawing.Point(221, 12);
            lblIdleUnits.Name = "lblIdleUnits";
            lblIdleUnits.Size = new System.Drawing.Size(31, 18);
            lblIdleUnits.TabIndex = 8;
            lblIdleUnits.Text = "min";
            lblIdleUnits.Visible = false;
            // 
            // lblVRUnits
            // 
            lblVRUnits = new System.Windows.Forms.Label();
            lblVRUnits.AutoSize = true;
            lblVRUnits.BackColor = System.Drawing.SystemColors.Control;
            lblVRUnits.Location = new System.Drawing.Point(221, 129);
            lblVRUnits.Name = "lblVRUnits";
            lblVRUnits.Size = new System.Drawing.Size(16, 18);
            lblVRUnits.TabIndex = 43;
            lblVRUnits.Text = "%";
            // 
            // lblPeakUnits
            // 
            lblPeakUnits = new System.Windows.Forms.Label();
            lblPeakUnits.AutoSize = true;
            lblPeakUnits.BackColor = System.Drawing.SystemColors.Control;
            lblPeakUnits.Location = new System.Drawing.Point(221, 74);
            lblPeakUnits.Name = "lblPeakUnits";
            lblPeakUnits.Size = new System.Drawing.Size(16, 18);
            lblPeakUnits.TabIndex = 37;
            lblPeakUnits.Text = "%";
            // 
            // lblHRUnits
            // 
            lblHRUnits = new System.Windows.Forms.Label();
            lblHRUnits.AutoSize = true;
            lblHRUnits.BackColor = System.Drawing.SystemColors.Control;
            lblHRUnits.Location = new System.Drawing.Point(220, 248);
            lblHRUnits.Name = "lblHRUnits";
            lblHRUnits.Size = new System.Drawing.Size(16, 18);
            lblHRUnits.TabIndex = 49;
            lblHRUnits.Text = "%";
            // 
            // _lblpercent2
            // 
            _lblpercent2.Location = new System.Drawing.Point(0, 0);
            _lblpercent2.Name = "_lblpercent2";
            _lblpercent2.Size = new System.Drawing.Size(100, 23);
            _lblpercent2.TabIndex = 0;
            // 
            // _chkVRegion
            // 
            _chkVRegion.AutoSize = true;
            _chkVRegion.BackColor = System.Drawing.SystemColors.Control;
            _chkVRegion.Location = new System.Drawing.Point(23, 81);
            _chkVRegion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _chkVRegion.Name = "_chkVRegion";
            _chkVRegion.Size = new System.Drawing.Size(120, 22);
            _chkVRegion.TabIndex = 3;
            _chkVRegion.Text = "Vertical region";
            _chkVRegion.UseVisualStyleBackColor = false;
            // 
            // _chkHRegion
            // 
            _chkHRegion.AutoSize = true;
            _chkHRegion.BackColor = System.Drawing.SystemColors.Control;
            _chkHRegion.Location = new System.Drawing.Point(23, 52);
            _chkHRegion.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _chkHRegion.Name = "_chkHRegion";
            _chkHRegion.Size = new System.Drawing.Size(136, 22);
            _chkHRegion.TabIndex = 2;
            _chkHRegion.Text = "Horizontal region";
            _chkHRegion.UseVisualStyleBackColor = false;
            // 
            // _lblIdleReset
            // 
            _lblIdleReset.AutoSize = true;
            _lblIdleReset.BackColor = System.Drawing.SystemColors.Control;
            _lblIdleReset.Location = new System.Drawing.Point(3, 12);
            _lblIdleReset.Name = "_lblIdleReset";
            _lblIdleReset.Size = new System.Drawing.Size(73, 18);
            _lblIdleReset.TabIndex = 6;
            _lblIdleReset.Text = "Idle reset:";
            _lblIdleReset.Visible = false;
            // 
            // _chkPeak
            // 
            _chkPeak.AutoSize = true;
            _chkPeak.BackColor = System.Drawing.SystemColors.Control;
            _chkPeak.Location = new System.Drawing.Point(23, 22);
            _chkPeak.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _chkPeak.Name = "_chkPeak";
            _chkPeak.Size = new System.Drawing.Size(57, 22);
            _chkPeak.TabIndex = 1;
            _chkPeak.Text = "Peak";
            _chkPeak.UseVisualStyleBackColor = false;
            // 
            // _lblEnabled
            // 
            _lblEnabled.AutoSize = true;
            _lblEnabled.BackColor = System.Drawing.SystemColors.Control;
            _lblEnabled.Font = new System.Drawing.Font("Trebuchet MS", 10F, System.Drawing.FontStyle.Underline);
            _lblEnabled.Location = new System.Drawing.Point(3, 0);
            _lblEnabled.Name = "_lblEnabled";
            _lblEnabled.Size = new System.Drawing.Size(63, 18);
            _lblEnabled.TabIndex = 0;
            _lblEnabled.Text = "Enabled:";
            // 
            // _numIdleReset
            // 
            _numIdleReset.Location = new System.Drawing.Point(158, 11);
            _numIdleReset.Margin = new System.Windows.Forms.Padding(2);
            _numIdleReset.Name = "_numIdleReset";
            _numIdleReset.Size = new System.Drawing.Size(57, 23);
            _numIdleReset.TabIndex = 7;
            _numIdleReset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _numIdleReset.Visible = false;
            // 
            // _pnl3g
            // 
            _pnl3g.Controls.Add(_numVRegion);
            _pnl3g.Controls.Add(_numPeak);
            _pnl3g.Controls.Add(_lblPeak);
            _pnl3g.Controls.Add(_lblMinSigTol);
            _pnl3g.Controls.Add(_lblVRegion);
            _pnl3g.Controls.Add(lblVRUnits);
            _pnl3g.Controls.Add(lblPeakUnits);
            _pnl3g.Controls.Add(_lblIdleReset);
            _pnl3g.Controls.Add(lblIdleUnits);
            _pnl3g.Controls.Add(_numIdleReset);
            _pnl3g.Location = new System.Drawing.Point(0, 146);
            _pnl3g.Name = "_pnl3g";
            _pnl3g.Size = new System.Drawing.Size(265, 165);
            _pnl3g.TabIndex = 19;
            // 
            // _numVRegion
            // 
            _numVRegion.DecimalPlaces = 1;
            _numVRegion.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            _numVRegion.Location = new System.Drawing.Point(158, 127);
            _numVRegion.Margin = new System.Windows.Forms.Padding(2);
            _numVRegion.Name = "_numVRegion";
            _numVRegion.Size = new System.Drawing.Size(57, 23);
            _numVRegion.TabIndex = 42;
            _numVRegion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numPeak
            // 
            _numPeak.DecimalPlaces = 1;
            _numPeak.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            _numPeak.Location = new System.Drawing.Point(158, 73);
            _numPeak.Margin = new System.Windows.Forms.Padding(2);
            _numPeak.Name = "_numPeak";
            _numPeak.Size = new System.Drawing.Size(57, 23);
            _numPeak.TabIndex = 36;
            _numPeak.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblPeak
            // 
            _lblPeak.AutoSize = true;
            _lblPeak.BackColor = System.Drawing.SystemColors.Control;
            _lblPeak.Location = new System.Drawing.Point(3, 74);
            _lblPeak.Name = "_lblPeak";
            _lblPeak.Size = new System.Drawing.Size(43, 18);
            _lblPeak.TabIndex = 35;
            _lblPeak.Text = "Peak:";
            // 
            // _lblMinSigTol
            // 
            _lblMinSigTol.AutoSize = true;
            _lblMinSigTol.BackColor = System.Drawing.SystemColors.Control;
            _lblMinSigTol.Font = new System.Drawing.Font("Trebuchet MS", 10F, System.Drawing.FontStyle.Underline);
            _lblMinSigTol.Location = new System.Drawing.Point(3, 50);
            _lblMinSigTol.Name = "_lblMinSigTol";
            _lblMinSigTol.Size = new System.Drawing.Size(182, 18);
            _lblMinSigTol.TabIndex = 34;
            _lblMinSigTol.Text = "Minimum Sigma Tolerances:";
            // 
            // _lblVRegion
            // 
            _lblVRegion.AutoSize = true;
            _lblVRegion.BackColor = System.Drawing.SystemColors.Control;
            _lblVRegion.Location = new System.Drawing.Point(3, 129);
            _lblVRegion.Name = "_lblVRegion";
            _lblVRegion.Size = new System.Drawing.Size(106, 18);
            _lblVRegion.TabIndex = 41;
            _lblVRegion.Text = "Vertical region:";
            // 
            // _lblSigmaLimit
            // 
            _lblSigmaLimit.AutoSize = true;
            _lblSigmaLimit.BackColor = System.Drawing.SystemColors.Control;
            _lblSigmaLimit.Location = new System.Drawing.Point(3, 120);
            _lblSigmaLimit.Name = "_lblSigmaLimit";
            _lblSigmaLimit.Size = new System.Drawing.Size(81, 18);
            _lblSigmaLimit.TabIndex = 22;
            _lblSigmaLimit.Text = "Sigma limit:";
            // 
            // _numSigmaLimit
            // 
            _numSigmaLimit.DecimalPlaces = 1;
            _numSigmaLimit.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            _numSigmaLimit.Location = new System.Drawing.Point(158, 118);
            _numSigmaLimit.Margin = new System.Windows.Forms.Padding(2);
            _numSigmaLimit.Name = "_numSigmaLimit";
            _numSigmaLimit.Size = new System.Drawing.Size(57, 23);
            _numSigmaLimit.TabIndex = 23;
            _numSigmaLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numHRegion
            // 
            _numHRegion.DecimalPlaces = 1;
            _numHRegion.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            _numHRegion.Location = new System.Drawing.Point(158, 246);
            _numHRegion.Margin = new System.Windows.Forms.Padding(2);
            _numHRegion.Name = "_numHRegion";
            _numHRegion.Size = new System.Drawing.Size(57, 23);
            _numHRegion.TabIndex = 48;
            _numHRegion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblHRegion
            // 
            _lblHRegion.AutoSize = true;
            _lblHRegion.BackColor = System.Drawing.SystemColors.Control;
            _lblHRegion.Location = new System.Drawing.Point(3, 248);
            _lblHRegion.Name = "_lblHRegion";
            _lblHRegion.Size = new System.Drawing.Size(122, 18);
            _lblHRegion.TabIndex = 47;
            _lblHRegion.Text = "Horizontal region:";
            // 
            // SigmaTolerancesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(lblHRUnits);
            this.Controls.Add(_lblSigmaLimit);
            this.Controls.Add(_numSigmaLimit);
            this.Controls.Add(_numHRegion);
            this.Controls.Add(_lblHRegion);
            this.Controls.Add(_chkVRegion);
            this.Controls.Add(_chkHRegion);
            this.Controls.Add(_chkPeak);
            this.Controls.Add(_lblEnabled);
            this.Controls.Add(_pnl3g);
            this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "SigmaTolerancesControl";
            this.Size = new System.Drawing.Size(268, 352);
            ((System.ComponentModel.ISupportInitialize)(_numIdleReset)).EndInit();
            _pnl3g.ResumeLayout(false);
            _pnl3g.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_numVRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_numPeak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_numSigmaLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_numHRegion)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion
    }
}
