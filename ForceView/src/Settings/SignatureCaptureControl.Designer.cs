using System.Drawing;
using System.Windows.Forms;
namespace ForceView.Settings
{
    partial class SignatureCaptureControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
        private void InitializeComponent() {
            this._cbEdge = new System.Windows.Forms.ComboBox();
            this._lblTimeout = new System.Windows.Forms.Label();
            this._lblEdge = new System.Windows.Forms.Label();
            this._lblFilter = new System.Windows.Forms.Label();
            this._lblStartLevel = new System.Windows.Forms.Label();
            this._lblDuration = new System.Windows.Forms.Label();
            this._numPreTrigger = new System.Windows.Forms.NumericUpDown();
            this._numDuration = new System.Windows.Forms.NumericUpDown();
            this._numStartLevel = new System.Windows.Forms.NumericUpDown();
            this._numTimeout = new System.Windows.Forms.NumericUpDown();
            this._numFilter = new System.Windows.Forms.NumericUpDown();
            this._grpInternal = new System.Windows.Forms.GroupBox();
            this._pnl3g = new System.Windows.Forms.Panel();
            this._grpExternal = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._lblPreTrigger = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblTimeoutUnits = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblPreTriggerUnits = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblDurationUnits = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblFilterUnits = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblStartLevelUnits = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numPreTrigger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numStartLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numFilter)).BeginInit();
            this._pnl3g.SuspendLayout();
            this._grpExternal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTimeoutUnits
            // 
            lblTimeoutUnits.AutoSize = true;
            lblTimeoutUnits.BackColor = System.Drawing.SystemColors.Control;
            lblTimeoutUnits.Location = new System.Drawing.Point(351, 31);
            lblTimeoutUnits.Name = "lblTimeoutUnits";
            lblTimeoutUnits.Size = new System.Drawing.Size(25, 18);
            lblTimeoutUnits.TabIndex = 18;
            lblTimeoutUnits.Text = "ms";
            // 
            // lblPreTriggerUnits
            // 
            lblPreTriggerUnits.AutoSize = true;
            lblPreTriggerUnits.BackColor = System.Drawing.Color.White;
            lblPreTriggerUnits.Location = new System.Drawing.Point(156, 225);
            lblPreTriggerUnits.Name = "lblPreTriggerUnits";
            lblPreTriggerUnits.Size = new System.Drawing.Size(25, 18);
            lblPreTriggerUnits.TabIndex = 2;
            lblPreTriggerUnits.Text = "ms";
            // 
            // lblDurationUnits
            // 
            lblDurationUnits.AutoSize = true;
            lblDurationUnits.BackColor = System.Drawing.Color.White;
            lblDurationUnits.Location = new System.Drawing.Point(322, 223);
            lblDurationUnits.Name = "lblDurationUnits";
            lblDurationUnits.Size = new System.Drawing.Size(25, 18);
            lblDurationUnits.TabIndex = 5;
            lblDurationUnits.Text = "ms";
            // 
            // lblFilterUnits
            // 
            lblFilterUnits.AutoSize = true;
            lblFilterUnits.BackColor = System.Drawing.Color.White;
            lblFilterUnits.Location = new System.Drawing.Point(62, 23);
            lblFilterUnits.Name = "lblFilterUnits";
            lblFilterUnits.Size = new System.Drawing.Size(25, 18);
            lblFilterUnits.TabIndex = 12;
            lblFilterUnits.Text = "ms";
            // 
            // lblStartLevelUnits
            // 
            lblStartLevelUnits.AutoSize = true;
            lblStartLevelUnits.BackColor = System.Drawing.Color.White;
            lblStartLevelUnits.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblStartLevelUnits.Location = new System.Drawing.Point(125, 113);
            lblStartLevelUnits.Name = "lblStartLevelUnits";
            lblStartLevelUnits.Size = new System.Drawing.Size(18, 18);
            lblStartLevelUnits.TabIndex = 9;
            lblStartLevelUnits.Text = "%";
            // 
            // _cbEdge
            // 
            this._cbEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbEdge.FormattingEnabled = true;
            this._cbEdge.Location = new System.Drawing.Point(62, 28);
            this._cbEdge.Name = "_cbEdge";
            this._cbEdge.Size = new System.Drawing.Size(108, 26);
            this._cbEdge.TabIndex = 15;
            // 
            // _lblTimeout
            // 
            this._lblTimeout.AutoSize = true;
            this._lblTimeout.BackColor = System.Drawing.SystemColors.Control;
            this._lblTimeout.Location = new System.Drawing.Point(191, 31);
            this._lblTimeout.Name = "_lblTimeout";
            this._lblTimeout.Size = new System.Drawing.Size(66, 18);
            this._lblTimeout.TabIndex = 16;
            this._lblTimeout.Text = "Timeout:";
            // 
            // _lblEdge
            // 
            this._lblEdge.AutoSize = true;
            this._lblEdge.BackColor = System.Drawing.SystemColors.Control;
            this._lblEdge.Location = new System.Drawing.Point(12, 31);
            this._lblEdge.Name = "_lblEdge";
            this._lblEdge.Size = new System.Drawing.Size(44, 18);
            this._lblEdge.TabIndex = 14;
            this._lblEdge.Text = "Edge:";
            // 
            // _lblFilter
            // 
            this._lblFilter.AutoSize = true;
            this._lblFilter.BackColor = System.Drawing.Color.White;
            this._lblFilter.Location = new System.Drawing.Point(3, 0);
            this._lblFilter.Name = "_lblFilter";
            this._lblFilter.Size = new System.Drawing.Size(46, 18);
            this._lblFilter.TabIndex = 10;
            this._lblFilter.Text = "Filter:";
            // 
            // _lblStartLevel
            // 
            this._lblStartLevel.AutoSize = true;
            this._lblStartLevel.BackColor = System.Drawing.Color.White;
            this._lblStartLevel.Location = new System.Drawing.Point(44, 89);
            this._lblStartLevel.Name = "_lblStartLevel";
            this._lblStartLevel.Size = new System.Drawing.Size(81, 18);
            this._lblStartLevel.TabIndex = 7;
            this._lblStartLevel.Text = "Start Level:";
            // 
            // _lblDuration
            // 
            this._lblDuration.AutoSize = true;
            this._lblDuration.BackColor = System.Drawing.Color.White;
            this._lblDuration.Location = new System.Drawing.Point(241, 201);
            this._lblDuration.Name = "_lblDuration";
            this._lblDuration.Size = new System.Drawing.Size(68, 18);
            this._lblDuration.TabIndex = 3;
            this._lblDuration.Text = "Duration:";
            // 
            // _numPreTrigger
            // 
            this._numPreTrigger.BackColor = System.Drawing.Color.White;
            this._numPreTrigger.Location = new System.Drawing.Point(84, 223);
            this._numPreTrigger.Name = "_numPreTrigger";
            this._numPreTrigger.Size = new System.Drawing.Size(66, 23);
            this._numPreTrigger.TabIndex = 1;
            this._numPreTrigger.TextAlign = HorizontalAlignment.Right;
            // 
            // _numDuration
            // 
            this._numDuration.Location = new System.Drawing.Point(244, 222);
            this._numDuration.Name = "_numDuration";
            this._numDuration.Size = new System.Drawing.Size(72, 23);
            this._numDuration.TabIndex = 4;
            this._numDuration.TextAlign = HorizontalAlignment.Right;
            // 
            // _numStartLevel
            // 
            this._numStartLevel.Location = new System.Drawing.Point(47, 111);
            this._numStartLevel.Name = "_numStartLevel";
            this._numStartLevel.Size = new System.Drawing.Size(72, 23);
            this._numStartLevel.TabIndex = 8;
            this._numStartLevel.TextAlign = HorizontalAlignment.Right;
            // 
            // _numTimeout
            // 
            this._numTimeout.Location = new System.Drawing.Point(263, 29);
            this._numTimeout.Name = "_numTimeout";
            this._numTimeout.Size = new System.Drawing.Size(82, 23);
            this._numTimeout.TabIndex = 17;
            this._numTimeout.TextAlign = HorizontalAlignment.Right;
            // 
            // _numFilter
            // 
            this._numFilter.Location = new System.Drawing.Point(0, 21);
            this._numFilter.Name = "_numFilter";
            this._numFilter.Size = new System.Drawing.Size(58, 23);
            this._numFilter.TabIndex = 11;
            this._numFilter.TextAlign = HorizontalAlignment.Right;
            // 
            // _grpInternal
            // 
            this._grpInternal.Location = new System.Drawing.Point(12, 350);
            this._grpInternal.Name = "_grpInternal";
            this._grpInternal.Size = new System.Drawing.Size(156, 87);
            this._grpInternal.TabIndex = 19;
            this._grpInternal.TabStop = false;
            this._grpInternal.Text = "Internal";
            this._grpInternal.Visible = false;
            // 
            // _pnl3g
            // 
            this._pnl3g.BackColor = System.Drawing.Color.White;
            this._pnl3g.Controls.Add(lblFilterUnits);
            this._pnl3g.Controls.Add(this._numFilter);
            this._pnl3g.Controls.Add(this._lblFilter);
            this._pnl3g.Location = new System.Drawing.Point(222, 88);
            this._pnl3g.Name = "_pnl3g";
            this._pnl3g.Size = new System.Drawing.Size(87, 58);
            this._pnl3g.TabIndex = 21;
            // 
            // _grpExternal
            // 
            this._grpExternal.Controls.Add(this._lblEdge);
            this._grpExternal.Controls.Add(this._lblTimeout);
            this._grpExternal.Controls.Add(this._numTimeout);
            this._grpExternal.Controls.Add(this._cbEdge);
            this._grpExternal.Controls.Add(lblTimeoutUnits);
            this._grpExternal.Location = new System.Drawing.Point(13, 279);
            this._grpExternal.Name = "_grpExternal";
            this._grpExternal.Size = new System.Drawing.Size(390, 65);
            this._grpExternal.TabIndex = 20;
            this._grpExternal.TabStop = false;
            this._grpExternal.Text = "External";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ForceView.Properties.Resources.SigCapture;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(416, 273);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 21;
            this.pictureBox1.TabStop = false;
            // 
            // _lblPreTrigger
            // 
            this._lblPreTrigger.AutoSize = true;
            this._lblPreTrigger.BackColor = System.Drawing.Color.White;
            this._lblPreTrigger.Location = new System.Drawing.Point(83, 201);
            this._lblPreTrigger.Name = "_lblPreTrigger";
            this._lblPreTrigger.Size = new System.Drawing.Size(78, 18);
            this._lblPreTrigger.TabIndex = 3;
            this._lblPreTrigger.Text = "Pre-Trigger";
            // 
            // SignatureCaptureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._numPreTrigger);
            this.Controls.Add(this._grpExternal);
            this.Controls.Add(lblPreTriggerUnits);
            this.Controls.Add(this._lblStartLevel);
            this.Controls.Add(this._lblPreTrigger);
            this.Controls.Add(this._lblDuration);
            this.Controls.Add(this._pnl3g);
            this.Controls.Add(lblStartLevelUnits);
            this.Controls.Add(this._numDuration);
            this.Controls.Add(this._numStartLevel);
            this.Controls.Add(lblDurationUnits);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._grpInternal);
            this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
            this.Name = "SignatureCaptureControl";
            this.Size = new System.Drawing.Size(438, 349);
            ((System.ComponentModel.ISupportInitialize)(this._numPreTrigger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numStartLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numFilter)).EndInit();
            this._pnl3g.ResumeLayout(false);
            this._pnl3g.PerformLayout();
            this._grpExternal.ResumeLayout(false);
            this._grpExternal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ComboBox _cbEdge;
        private Label _lblTimeout;
        private Label _lblEdge;
        private Label _lblFilter;
        private Label _lblStartLevel;
        private Label _lblDuration;
        private NumericUpDown _numPreTrigger;
        private NumericUpDown _numDuration;
        private NumericUpDown _numStartLevel;
        private NumericUpDown _numTimeout;
        private NumericUpDown _numFilter;
        private GroupBox _grpInternal;
        private GroupBox _grpExternal;
        private Panel _pnl3g;
        private PictureBox pictureBox1;
        private Label _lblPreTrigger;
    }
}
