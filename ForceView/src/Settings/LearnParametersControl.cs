/*
 * Hosts editors for learn tolerance, minimum and maximum cycles, gain, maximum deviation,
 * key-to-learn and stop-after-learn, and exposes them through IController by creating a
 * LearnParametersController bound to this control.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Talrenix.Cfm.Controller;

namespace ForceView.Settings
{
    public class LearnParametersControl : UserControl, IController
    {
        public LearnParametersController _c;

        public ControllerBase Controller
        {
            get { return this._c; }
        }

        public LearnParametersControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the child controls exist when the controller is
            // given this control.
            this._c = new LearnParametersController(this);
        }

        private System.ComponentModel.IContainer components;
        private CheckBox _chkStop;
        private CheckBox _chkKey;
        private ComboBox _cbGain;
        private Label _lblGain;
        private Label _lblMaxCycles;
        private Label _lblMinCycles;
        private Label _lblTolerance;
        private NumericUpDown _numTolerance;
        private NumericUpDown _numMinCycles;
        private NumericUpDown _numMaxCycles;
        private NumericUpDown _numMaxDev;
        private Label _lblMaxDev;
        private Label _lblMaxDevUnits;
        private Label _lblLearnTolUnits;
        private Panel _pnl3g;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tolerance steps by 0.1 with one decimal place; the maximum deviation box and its labels
        /// sit together inside _pnl3g.
        /// </summary>
        private void InitializeComponent()
        {
            this._chkStop = new System.Windows.Forms.CheckBox();
            this._chkKey = new System.Windows.Forms.CheckBox();
            this._cbGain = new System.Windows.Forms.ComboBox();
            this._lblGain = new System.Windows.Forms.Label();
            this._lblMaxCycles = new System.Windows.Forms.Label();
            this._lblMinCycles = new System.Windows.Forms.Label();
            this._lblTolerance = new System.Windows.Forms.Label();
            this._numTolerance = new System.Windows.Forms.NumericUpDown();
            this._numMinCycles = new System.Windows.Forms.NumericUpDown();
            this._numMaxCycles = new System.Windows.Forms.NumericUpDown();
            this._numMaxDev = new System.Windows.Forms.NumericUpDown();
            this._lblMaxDev = new System.Windows.Forms.Label();
            this._pnl3g = new System.Windows.Forms.Panel();
            this._lblLearnTolUnits = new System.Windows.Forms.Label();
            this._lblMaxDevUnits = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numTolerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numMinCycles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numMaxCycles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numMaxDev)).BeginInit();
            this._pnl3g.SuspendLayout();
            this.SuspendLayout();
            // 
            // _chkStop
            // 
            this._chkStop.AutoSize = true;
            this._chkStop.BackColor = System.Drawing.SystemColors.Control;
            this._chkStop.Location = new System.Drawing.Point(7, 173);
            this._chkStop.Margin = new System.Windows.Forms.Padding(0);
            this._chkStop.Name = "_chkStop";
            this._chkStop.Size = new System.Drawing.Size(126, 22);
            this._chkStop.TabIndex = 10;
            this._chkStop.Text = "Stop after learn";
            this._chkStop.UseVisualStyleBackColor = false;
            // 
            // _chkKey
            // 
            this._chkKey.AutoSize = true;
            this._chkKey.BackColor = System.Drawing.SystemColors.Control;
            this._chkKey.Location = new System.Drawing.Point(7, 146);
            this._chkKey.Margin = new System.Windows.Forms.Padding(0);
            this._chkKey.Name = "_chkKey";
            this._chkKey.Size = new System.Drawing.Size(103, 22);
            this._chkKey.TabIndex = 9;
            this._chkKey.Text = "Key to learn";
            this._chkKey.UseVisualStyleBackColor = false;
            // 
            // _cbGain
            // 
            this._cbGain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbGain.FormattingEnabled = true;
            this._cbGain.Location = new System.Drawing.Point(140, 81);
            this._cbGain.Margin = new System.Windows.Forms.Padding(0);
            this._cbGain.Name = "_cbGain";
            this._cbGain.Size = new System.Drawing.Size(88, 26);
            this._cbGain.TabIndex = 8;
            // 
            // _lblGain
            // 
            this._lblGain.AutoSize = true;
            this._lblGain.BackColor = System.Drawing.SystemColors.Control;
            this._lblGain.Location = new System.Drawing.Point(0, 84);
            this._lblGain.Margin = new System.Windows.Forms.Padding(0);
            this._lblGain.Name = "_lblGain";
            this._lblGain.Size = new System.Drawing.Size(78, 18);
            this._lblGain.TabIndex = 7;
            this._lblGain.Text = "Learn gain:";
            // 
            // _lblMaxCycles
            // 
            this._lblMaxCycles.AutoSize = true;
            this._lblMaxCycles.BackColor = System.Drawing.SystemColors.Control;
            this._lblMaxCycles.Location = new System.Drawing.Point(0, 56);
            this._lblMaxCycles.Margin = new System.Windows.Forms.Padding(0);
            this._lblMaxCycles.Name = "_lblMaxCycles";
            this._lblMaxCycles.Size = new System.Drawing.Size(114, 18);
            this._lblMaxCycles.TabIndex = 5;
            this._lblMaxCycles.Text = "Maximum cycles:";
            // 
            // _lblMinCycles
            // 
            this._lblMinCycles.AutoSize = true;
            this._lblMinCycles.BackColor = System.Drawing.SystemColors.Control;
            this._lblMinCycles.Location = new System.Drawing.Point(0, 29);
            this._lblMinCycles.Margin = new System.Windows.Forms.Padding(0);
            this._lblMinCycles.Name = "_lblMinCycles";
            this._lblMinCycles.Size = new System.Drawing.Size(112, 18);
            this._lblMinCycles.TabIndex = 3;
            this._lblMinCycles.Text = "Minimum cycles:";
            // 
            // _lblTolerance
            // 
            this._lblTolerance.AutoSize = true;
            this._lblTolerance.BackColor = System.Drawing.SystemColors.Control;
            this._lblTolerance.Location = new System.Drawing.Point(0, 2);
            this._lblTolerance.Margin = new System.Windows.Forms.Padding(0);
            this._lblTolerance.Name = "_lblTolerance";
            this._lblTolerance.Size = new System.Drawing.Size(112, 18);
            this._lblTolerance.TabIndex = 0;
            this._lblTolerance.Text = "Learn tolerance:";
            // 
            // _numTolerance
            // 
            this._numTolerance.DecimalPlaces = 1;
            this._numTolerance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this._numTolerance.Location = new System.Drawing.Point(140, 0);
            this._numTolerance.Margin = new System.Windows.Forms.Padding(0);
            this._numTolerance.Name = "_numTolerance";
            this._numTolerance.Size = new System.Drawing.Size(63, 23);
            this._numTolerance.TabIndex = 1;
            this._numTolerance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numMinCycles
            // 
            this._numMinCycles.Location = new System.Drawing.Point(140, 27);
            this._numMinCycles.Margin = new System.Windows.Forms.Padding(0);
            this._numMinCycles.Name = "_numMinCycles";
            this._numMinCycles.Size = new System.Drawing.Size(63, 23);
            this._numMinCycles.TabIndex = 4;
            this._numMinCycles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numMaxCycles
            // 
            this._numMaxCycles.Location = new System.Drawing.Point(140, 54);
            this._numMaxCycles.Margin = new System.Windows.Forms.Padding(0);
            this._numMaxCycles.Name = "_numMaxCycles";
            this._numMaxCycles.Size = new System.Drawing.Size(63, 23);
            this._numMaxCycles.TabIndex = 6;
            this._numMaxCycles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numMaxDev
            // 
            this._numMaxDev.Location = new System.Drawing.Point(140, 3);
            this._numMaxDev.Margin = new System.Windows.Forms.Padding(2);
            this._numMaxDev.Name = "_numMaxDev";
            this._numMaxDev.Size = new System.Drawing.Size(49, 23);
            this._numMaxDev.TabIndex = 12;
            this._numMaxDev.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblMaxDev
            // 
            this._lblMaxDev.AutoSize = true;
            this._lblMaxDev.BackColor = System.Drawing.SystemColors.Control;
            this._lblMaxDev.Location = new System.Drawing.Point(0, 5);
            this._lblMaxDev.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblMaxDev.Name = "_lblMaxDev";
            this._lblMaxDev.Size = new System.Drawing.Size(107, 18);
            this._lblMaxDev.TabIndex = 11;
            this._lblMaxDev.Text = "Max. deviation:";
            // 
            // _pnl3g
            // 
            this._pnl3g.Controls.Add(this._numMaxDev);
            this._pnl3g.Controls.Add(this._lblMaxDev);
            this._pnl3g.Controls.Add(this._lblMaxDevUnits);
            this._pnl3g.Location = new System.Drawing.Point(0, 108);
            this._pnl3g.Name = "_pnl3g";
            this._pnl3g.Size = new System.Drawing.Size(228, 35);
            this._pnl3g.TabIndex = 14;
            // 
            // _lblLearnTolUnits
            // 
            this._lblLearnTolUnits.AutoSize = true;
            this._lblLearnTolUnits.BackColor = System.Drawing.SystemColors.Control;
            this._lblLearnTolUnits.Location = new System.Drawing.Point(212, 2);
            this._lblLearnTolUnits.Margin = new System.Windows.Forms.Padding(0);
            this._lblLearnTolUnits.Name = "_lblLearnTolUnits";
            this._lblLearnTolUnits.Size = new System.Drawing.Size(16, 18);
            this._lblLearnTolUnits.TabIndex = 2;
            this._lblLearnTolUnits.Text = "%";
            // 
            // _lblMaxDevUnits
            // 
            this._lblMaxDevUnits.AutoSize = true;
            this._lblMaxDevUnits.BackColor = System.Drawing.SystemColors.Control;
            this._lblMaxDevUnits.Location = new System.Drawing.Point(193, 5);
            this._lblMaxDevUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblMaxDevUnits.Name = "_lblMaxDevUnits";
            this._lblMaxDevUnits.Size = new System.Drawing.Size(19, 18);
            this._lblMaxDevUnits.TabIndex = 13;
            this._lblMaxDevUnits.Text = "lb";
            // 
            // LearnParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pnl3g);
            this.Controls.Add(this._numMaxCycles);
            this.Controls.Add(this._numMinCycles);
            this.Controls.Add(this._numTolerance);
            this.Controls.Add(this._lblLearnTolUnits);
            this.Controls.Add(this._chkStop);
            this.Controls.Add(this._chkKey);
            this.Controls.Add(this._cbGain);
            this.Controls.Add(this._lblGain);
            this.Controls.Add(this._lblMaxCycles);
            this.Controls.Add(this._lblMinCycles);
            this.Controls.Add(this._lblTolerance);
            this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LearnParametersControl";
            this.Size = new System.Drawing.Size(245, 206);
            ((System.ComponentModel.ISupportInitialize)(this._numTolerance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numMinCycles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numMaxCycles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numMaxDev)).EndInit();
            this._pnl3g.ResumeLayout(false);
            this._pnl3g.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
