/*
 * Builds a settings panel with labelled numeric inputs for gross and sigma consecutive-fail counts
 * in cycles, plus a maximum deviation in lb. It also exposes a MachineControlController created
 * over this control. The constructor lays out every child control first, so they all exist when
 * the controller is constructed with this instance.
 */
using System;
using System.Windows.Forms;

using Talrenix.Cfm.Controller;

namespace ForceView.Settings
{
    #region MachineControlControl

    public class MachineControlControl : UserControl, IController
    {
        #region Data Members

        private MachineControlController _c;

        #endregion

        #region Form Controls

        System.ComponentModel.IContainer components;
        private Label _lblSigmaUnits;
        private Label _lblGrossUnits;
        private Label _lblSigma;
        private Label _lblGross;
        private Label _lblConsecFails;
        private NumericUpDown _numGross;
        private NumericUpDown _numSigma;
        private Panel _pnl3g;
        private NumericUpDown _numMaxDev;
        private Label _lblMaxDev;

        #endregion

        #region Public interface

        /// <summary>
        /// Provide access to controller
        /// </summary>
        public Talrenix.Cfm.Controller.ControllerBase Controller
        {
            get
            {
                // Hands out the same controller instance for the control's whole life, typed as
                // the base controller class.
                return _c;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MachineControlControl()
        {
            InitializeComponent();

            _c = new MachineControlController(this);
        }
        #endregion

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // The label's previous font is disposed before it is replaced. The new font is derived
            // from the control's current font, so the heading stays underlined whenever the font
            // changes.
            _lblConsecFails.Font.Dispose();
            _lblConsecFails.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Underline);
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing, the designer's component container is released here, and
            // base.Dispose releases the child controls.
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
            this._lblSigmaUnits = new System.Windows.Forms.Label();
            this._lblGrossUnits = new System.Windows.Forms.Label();
            this._lblSigma = new System.Windows.Forms.Label();
            this._lblGross = new System.Windows.Forms.Label();
            this._lblConsecFails = new System.Windows.Forms.Label();
            this._numGross = new System.Windows.Forms.NumericUpDown();
            this._numSigma = new System.Windows.Forms.NumericUpDown();
            this._pnl3g = new System.Windows.Forms.Panel();
            this._numMaxDev = new System.Windows.Forms.NumericUpDown();
            this._lblMaxDev = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numGross)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numSigma)).BeginInit();
            this._pnl3g.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numMaxDev)).BeginInit();
            this.SuspendLayout();
            // 
            // _lblSigmaUnits
            // 
            this._lblSigmaUnits.AutoSize = true;
            this._lblSigmaUnits.BackColor = System.Drawing.SystemColors.Control;
            this._lblSigmaUnits.Location = new System.Drawing.Point(177, 53);
            this._lblSigmaUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSigmaUnits.Name = "_lblSigmaUnits";
            this._lblSigmaUnits.Size = new System.Drawing.Size(46, 18);
            this._lblSigmaUnits.TabIndex = 6;
            this._lblSigmaUnits.Text = "cycles";
            // 
            // _lblGrossUnits
            // 
            this._lblGrossUnits.AutoSize = true;
            this._lblGrossUnits.BackColor = System.Drawing.SystemColors.Control;
            this._lblGrossUnits.Location = new System.Drawing.Point(177, 27);
            this._lblGrossUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblGrossUnits.Name = "_lblGrossUnits";
            this._lblGrossUnits.Size = new System.Drawing.Size(46, 18);
            this._lblGrossUnits.TabIndex = 3;
            this._lblGrossUnits.Text = "cycles";
            // 
            // _lblSigma
            // 
            this._lblSigma.AutoSize = true;
            this._lblSigma.BackColor = System.Drawing.SystemColors.Control;
            this._lblSigma.Location = new System.Drawing.Point(19, 53);
            this._lblSigma.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSigma.Name = "_lblSigma";
            this._lblSigma.Size = new System.Drawing.Size(49, 18);
            this._lblSigma.TabIndex = 4;
            this._lblSigma.Text = "Sigma:";
            // 
            // _lblGross
            // 
            this._lblGross.AutoSize = true;
            this._lblGross.BackColor = System.Drawing.SystemColors.Control;
            this._lblGross.Location = new System.Drawing.Point(19, 27);
            this._lblGross.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblGross.Name = "_lblGross";
            this._lblGross.Size = new System.Drawing.Size(47, 18);
            this._lblGross.TabIndex = 1;
            this._lblGross.Text = "Gross:";
            // 
            // _lblConsecFails
            // 
            this._lblConsecFails.AutoSize = true;
            this._lblConsecFails.BackColor = System.Drawing.SystemColors.Control;
            this._lblConsecFails.Font = new System.Drawing.Font("Trebuchet MS", 10F, System.Drawing.FontStyle.Underline);
            this._lblConsecFails.Location = new System.Drawing.Point(2, 0);
            this._lblConsecFails.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblConsecFails.Name = "_lblConsecFails";
            this._lblConsecFails.Size = new System.Drawing.Size(120, 18);
            this._lblConsecFails.TabIndex = 0;
            this._lblConsecFails.Text = "Consecutive fails:";
            // 
            // _numGross
            // 
            this._numGross.Location = new System.Drawing.Point(124, 25);
            this._numGross.Margin = new System.Windows.Forms.Padding(2);
            this._numGross.Name = "_numGross";
            this._numGross.Size = new System.Drawing.Size(49, 23);
            this._numGross.TabIndex = 2;
            this._numGross.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numSigma
            // 
            this._numSigma.Location = new System.Drawing.Point(124, 52);
            this._numSigma.Margin = new System.Windows.Forms.Padding(2);
            this._numSigma.Name = "_numSigma";
            this._numSigma.Size = new System.Drawing.Size(49, 23);
            this._numSigma.TabIndex = 5;
            this._numSigma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _pnl3g
            // 
            this._pnl3g.Controls.Add(this._numMaxDev);
            this._pnl3g.Controls.Add(label2);
            this._pnl3g.Controls.Add(this._lblMaxDev);
            this._pnl3g.Location = new System.Drawing.Point(2, 94);
            this._pnl3g.Name = "_pnl3g";
            this._pnl3g.Size = new System.Drawing.Size(221, 35);
            this._pnl3g.TabIndex = 15;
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
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.SystemColors.Control;
            label2.Location = new System.Drawing.Point(193, 5);
            label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label2.Name = "lblMaxDevUnits";
            label2.Size = new System.Drawing.Size(24, 18);
            label2.TabIndex = 13;
            label2.Text = "lb";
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
            // MachineControlControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pnl3g);
            this.Controls.Add(this._numSigma);
            this.Controls.Add(this._numGross);
            this.Controls.Add(this._lblSigmaUnits);
            this.Controls.Add(this._lblGrossUnits);
            this.Controls.Add(this._lblSigma);
            this.Controls.Add(this._lblGross);
            this.Controls.Add(this._lblConsecFails);
            this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MachineControlControl";
            this.Size = new System.Drawing.Size(221, 145);
            ((System.ComponentModel.ISupportInitialize)(this._numGross)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numSigma)).EndInit();
            this._pnl3g.ResumeLayout(false);
            this._pnl3g.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numMaxDev)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
    #endregion
}
