/*
 * Builds a fixed WinForms panel of settings for one numbered output relay: drop-down lists for
 * output mode, assigned channel and relay state, number boxes for pulse delay and duration in
 * milliseconds and for chopper station, and three chop check boxes. The constructor lays out these
 * controls, then creates an OutputSettingsController from this control, the output number and the
 * device model, and exposes it through a read-only property.
 */
namespace ForceView.Settings
{
    using Talrenix.Cfm.Controller;
    using Talrenix.Cfm.Library;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// A UserControl for the settings of an output relay.
    /// </summary>
    public class OutputSettingsControl : UserControl
    {
        /// <summary>Controller object</summary>
        private OutputSettingsController _c = null;

        /// <summary>
        /// Property for the controller.
        /// </summary>
        public OutputSettingsController Controller
        {
            get
            {
                // The controller is set only in the constructor, so it stays the same for the life
                // of the control.
                return _c;
            }
        }

        /// <summary>
        /// OutputSettingsControl Constructor.
        /// </summary>
        /// <param name="number">Output number.</param>
        /// <param name="model">Device Model definition used for this Configuration file </param>
        public OutputSettingsControl(int number, Talrenix.Cfm.Library.CfmDeviceModel model)
        {
            InitializeComponent();
            // This runs after InitializeComponent, so every child control already exists when this
            // control is handed to the controller.
            _c = new OutputSettingsController(this, number, model);
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the call comes from the finalizer and the container is
            // skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call also disposes the child controls added to Controls.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblPulseDelay = new System.Windows.Forms.Label();
            this._lblPulseDuration = new System.Windows.Forms.Label();
            this._lblChopperStation = new System.Windows.Forms.Label();
            this._chkChopInRun = new System.Windows.Forms.CheckBox();
            this._chkChopInLearn = new System.Windows.Forms.CheckBox();
            this._lblOutputMode = new System.Windows.Forms.Label();
            this._lblAssignedChannel = new System.Windows.Forms.Label();
            this._lblRelayState = new System.Windows.Forms.Label();
            this._cmbOutputMode = new System.Windows.Forms.ComboBox();
            this._cmbAssignedChannel = new System.Windows.Forms.ComboBox();
            this._numPulseDelay = new System.Windows.Forms.NumericUpDown();
            this._numPulseDuration = new System.Windows.Forms.NumericUpDown();
            this._cmbRelayState = new System.Windows.Forms.ComboBox();
            this._numChopperStation = new System.Windows.Forms.NumericUpDown();
            this._chkChopAtStart = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label lblms1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblms2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._numPulseDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPulseDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numChopperStation)).BeginInit();
            this.SuspendLayout();
            // 
            // lblms1
            // 
            lblms1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            lblms1.AutoSize = true;
            lblms1.Location = new System.Drawing.Point(299, 69);
            lblms1.Name = "lblms1";
            lblms1.Size = new System.Drawing.Size(25, 18);
            lblms1.TabIndex = 16;
            lblms1.Text = "ms";
            // 
            // lblms2
            // 
            lblms2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            lblms2.AutoSize = true;
            lblms2.Location = new System.Drawing.Point(299, 98);
            lblms2.Name = "lblms2";
            lblms2.Size = new System.Drawing.Size(25, 18);
            lblms2.TabIndex = 17;
            lblms2.Text = "ms";
            // 
            // _lblPulseDelay
            // 
            this._lblPulseDelay.AutoSize = true;
            this._lblPulseDelay.Location = new System.Drawing.Point(1, 69);
            this._lblPulseDelay.Name = "_lblPulseDelay";
            this._lblPulseDelay.Size = new System.Drawing.Size(73, 18);
            this._lblPulseDelay.TabIndex = 1;
            this._lblPulseDelay.Text = "Pulse Delay";
            // 
            // _lblPulseDuration
            // 
            this._lblPulseDuration.AutoSize = true;
            this._lblPulseDuration.Location = new System.Drawing.Point(1, 98);
            this._lblPulseDuration.Name = "_lblPulseDuration";
            this._lblPulseDuration.Size = new System.Drawing.Size(92, 18);
            this._lblPulseDuration.TabIndex = 2;
            this._lblPulseDuration.Text = "Pulse Duration";
            // 
            // _lblChopperStation
            // 
            this._lblChopperStation.AutoSize = true;
            this._lblChopperStation.Location = new System.Drawing.Point(1, 159);
            this._lblChopperStation.Name = "_lblChopperStation";
            this._lblChopperStation.Size = new System.Drawing.Size(102, 18);
            this._lblChopperStation.TabIndex = 3;
            this._lblChopperStation.Text = "Chopper Station";
            // 
            // _chkChopInRun
            // 
            this._chkChopInRun.AutoSize = true;
            this._chkChopInRun.Location = new System.Drawing.Point(3, 180);
            this._chkChopInRun.Name = "_chkChopInRun";
            this._chkChopInRun.Size = new System.Drawing.Size(97, 22);
            this._chkChopInRun.TabIndex = 4;
            this._chkChopInRun.Text = "Chop In Run";
            this._chkChopInRun.UseVisualStyleBackColor = true;
            // 
            // _chkChopInLearn
            // 
            this._chkChopInLearn.AutoSize = true;
            this._chkChopInLearn.Location = new System.Drawing.Point(3, 208);
            this._chkChopInLearn.Name = "_chkChopInLearn";
            this._chkChopInLearn.Size = new System.Drawing.Size(108, 22);
            this._chkChopInLearn.TabIndex = 5;
            this._chkChopInLearn.Text = "Chop In Learn";
            this._chkChopInLearn.UseVisualStyleBackColor = true;
            // 
            // _lblOutputMode
            // 
            this._lblOutputMode.AutoSize = true;
            this._lblOutputMode.Location = new System.Drawing.Point(1, 6);
            this._lblOutputMode.Name = "_lblOutputMode";
            this._lblOutputMode.Size = new System.Drawing.Size(83, 18);
            this._lblOutputMode.TabIndex = 7;
            this._lblOutputMode.Text = "Output Mode";
            // 
            // _lblAssignedChannel
            // 
            this._lblAssignedChannel.AutoSize = true;
            this._lblAssignedChannel.Location = new System.Drawing.Point(1, 38);
            this._lblAssignedChannel.Name = "_lblAssignedChannel";
            this._lblAssignedChannel.Size = new System.Drawing.Size(110, 18);
            this._lblAssignedChannel.TabIndex = 8;
            this._lblAssignedChannel.Text = "Assigned Channel";
            // 
            // _lblRelayState
            // 
            this._lblRelayState.AutoSize = true;
            this._lblRelayState.Location = new System.Drawing.Point(1, 128);
            this._lblRelayState.Name = "_lblRelayState";
            this._lblRelayState.Size = new System.Drawing.Size(74, 18);
            this._lblRelayState.TabIndex = 9;
            this._lblRelayState.Text = "Relay State";
            // 
            // _cmbOutputMode
            // 
            this._cmbOutputMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cmbOutputMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbOutputMode.FormattingEnabled = true;
            this._cmbOutputMode.Location = new System.Drawing.Point(194, 3);
            this._cmbOutputMode.Name = "_cmbOutputMode";
            this._cmbOutputMode.Size = new System.Drawing.Size(130, 26);
            this._cmbOutputMode.TabIndex = 10;
            // 
            // _cmbAssignedChannel
            // 
            this._cmbAssignedChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cmbAssignedChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbAssignedChannel.FormattingEnabled = true;
            this._cmbAssignedChannel.Location = new System.Drawing.Point(194, 35);
            this._cmbAssignedChannel.Name = "_cmbAssignedChannel";
            this._cmbAssignedChannel.Size = new System.Drawing.Size(130, 26);
            this._cmbAssignedChannel.TabIndex = 11;
            // 
            // _numPulseDelay
            // 
            this._numPulseDelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numPulseDelay.Location = new System.Drawing.Point(194, 67);
            this._numPulseDelay.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._numPulseDelay.Name = "_numPulseDelay";
            this._numPulseDelay.Size = new System.Drawing.Size(103, 23);
            this._numPulseDelay.TabIndex = 12;
            this._numPulseDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _numPulseDuration
            // 
            this._numPulseDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numPulseDuration.Location = new System.Drawing.Point(194, 96);
            this._numPulseDuration.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._numPulseDuration.Name = "_numPulseDuration";
            this._numPulseDuration.Size = new System.Drawing.Size(103, 23);
            this._numPulseDuration.TabIndex = 13;
            this._numPulseDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _cmbRelayState
            // 
            this._cmbRelayState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cmbRelayState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbRelayState.FormattingEnabled = true;
            this._cmbRelayState.Location = new System.Drawing.Point(194, 125);
            this._cmbRelayState.Name = "_cmbRelayState";
            this._cmbRelayState.Size = new System.Drawing.Size(130, 26);
            this._cmbRelayState.TabIndex = 14;
            // 
            // _numChopperStation
            // 
            this._numChopperStation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numChopperStation.Location = new System.Drawing.Point(194, 157);
            this._numChopperStation.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._numChopperStation.Name = "_numChopperStation";
            this._numChopperStation.Size = new System.Drawing.Size(130, 23);
            this._numChopperStation.TabIndex = 15;
            this._numChopperStation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _chkChopAtStart
            // 
            this._chkChopAtStart.AutoSize = true;
            this._chkChopAtStart.Location = new System.Drawing.Point(3, 236);
            this._chkChopAtStart.Name = "_chkChopAtStart";
            this._chkChopAtStart.Size = new System.Drawing.Size(106, 22);
            this._chkChopAtStart.TabIndex = 18;
            this._chkChopAtStart.Text = "Chop At Start";
            this._chkChopAtStart.UseVisualStyleBackColor = true;
            // 
            // OutputSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._chkChopAtStart);
            this.Controls.Add(lblms2);
            this.Controls.Add(lblms1);
            this.Controls.Add(this._numChopperStation);
            this.Controls.Add(this._cmbRelayState);
            this.Controls.Add(this._numPulseDuration);
            this.Controls.Add(this._numPulseDelay);
            this.Controls.Add(this._cmbAssignedChannel);
            this.Controls.Add(this._cmbOutputMode);
            this.Controls.Add(this._lblRelayState);
            this.Controls.Add(this._lblAssignedChannel);
            this.Controls.Add(this._lblOutputMode);
            this.Controls.Add(this._chkChopInLearn);
            this.Controls.Add(this._chkChopInRun);
            this.Controls.Add(this._lblChopperStation);
            this.Controls.Add(this._lblPulseDuration);
            this.Controls.Add(this._lblPulseDelay);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "OutputSettingsControl";
            this.Size = new System.Drawing.Size(327, 265);
            ((System.ComponentModel.ISupportInitialize)(this._numPulseDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPulseDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numChopperStation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _lblPulseDelay;
        private System.Windows.Forms.Label _lblPulseDuration;
        private System.Windows.Forms.Label _lblChopperStation;
        private System.Windows.Forms.CheckBox _chkChopInRun;
        private System.Windows.Forms.CheckBox _chkChopInLearn;
        private System.Windows.Forms.Label _lblOutputMode;
        private System.Windows.Forms.Label _lblAssignedChannel;
        private System.Windows.Forms.Label _lblRelayState;
        private System.Windows.Forms.ComboBox _cmbOutputMode;
        private System.Windows.Forms.ComboBox _cmbAssignedChannel;
        /// <summary>
        /// The pulse delay and pulse duration boxes both accept 0 to 65535, and each has an "ms"
        /// label beside it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown _numPulseDelay;
        private System.Windows.Forms.NumericUpDown _numPulseDuration;
        private System.Windows.Forms.ComboBox _cmbRelayState;
        /// <summary>
        /// This box accepts 0 to 65535 but has no unit label.
        /// </summary>
        private System.Windows.Forms.NumericUpDown _numChopperStation;
        private System.Windows.Forms.CheckBox _chkChopAtStart;


    }
}
