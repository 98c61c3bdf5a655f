/*
 * Builds the interface settings page from a device model. When the model has both device settings
 * and interface info, it creates one input settings control per input, one output settings control
 * per output and one channel interface control per channel. It collects only each child's
 * controller into arrays and hands them, with the device settings, to an InterfaceController
 * through Parse. Later font changes are pushed down through that controller, and models with
 * configuration disabled get the ShowForCFM1000 view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Talrenix.Cfm.Controller;
using Talrenix.Cfm.Protocol;

namespace ForceView.Settings
{
    public class InterfaceSettingsControl : UserControl
    {
        /// <summary>
        /// Stays null when DeviceSettings or InterfaceInfo is null, so Controller can return null
        /// and no font handler is attached.
        /// </summary>
        private InterfaceController _c;
        private IContainer components;
        private ListBox _lstOutputs;
        private Panel _pnlOutputs;
        private Panel _pnlInputs;
        private ListBox _lstInputs;
        private GroupBox _grpInterfaceChannel;
        private ListBox _lstInterfaces;
        private CheckBox _chkStopAfterLearn;
        private CheckBox _chkKeyToLearn;
        private Panel _pnlInterfaces;
        private NumericUpDown _numLearnTimeout;
        private Label _lblLearnTimeout;
        private CheckBox _chkLearnTimeout;
        private GroupBox _grpOutputs;
        private GroupBox _grpInputs;
        private GroupBox _grpInterface;
        private GroupBox _grpLearn;

        public Talrenix.Cfm.Controller.InterfaceController Controller
        {
            get { return this._c; }
        }

        public InterfaceSettingsControl(Talrenix.Cfm.Library.CfmDeviceModel model)
        {
            InitializeComponent();

            // Both checks must pass; otherwise the page keeps only its designer layout.
            if (null != model.Memory.DeviceSettings)
            {
                InterfaceInfoResponse iinfo = model.Memory.InterfaceInfo;
                if (null != iinfo)
                {
                    // Inputs are numbered from 1 and stored at i - 1, e.g. InputCount 3 gives
                    // controls 1, 2, 3 in slots 0, 1, 2.
                    InputSettingsController[] inputCs = new InputSettingsController[iinfo.InputCount];
                    for (int i = 1; i <= iinfo.InputCount; i++)
                    {
                        InputSettingsControl isc = new InputSettingsControl(i);
                        inputCs[i - 1] = isc.Controller;
                    }

                    OutputSettingsController[] outputCs = new OutputSettingsController[iinfo.OutputCount];
                    for (int i = 1; i <= iinfo.OutputCount; i++)
                    {
                        OutputSettingsControl osc = new OutputSettingsControl(i, model);
                        outputCs[i - 1] = osc.Controller;
                    }

                    // Sized by the model's channel list rather than the interface info, using the
                    // same 1-based numbering.
                    ChannelInterfaceController[] interfaceCs = new ChannelInterfaceController[model.Channels.Count];
                    for (ushort i = 1; i <= interfaceCs.Length; i++)
                    {
                        ChannelInterfaceControl ici = new ChannelInterfaceControl(i, model);
                        interfaceCs[i - 1] = ici.Controller;
                    }

                    // Created only after every child controller exists, because Parse receives all
                    // three arrays at once.
                    this._c = new InterfaceController(this);
                    this._c.Parse(inputCs, outputCs, interfaceCs, model.Memory.DeviceSettings);

                    // Subscribed after _c is assigned, since OnFontChanged dereferences it.
                    FontChanged += OnFontChanged;

                    if (model.IsConfigDisabled)
                    {
                        this._c.ShowForCFM1000(true);
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the current child fonts before assigning a regular font two points smaller,
        /// e.g. 9.75 pt becomes 7.75 pt, then tells the controller to adjust.
        /// </summary>
        private void OnFontChanged(object sender, EventArgs e)
        {
            IList<Control> controls = this._c.GetControls();
            SettingsForm.DisposeFonts(controls);
            SettingsForm.SetFonts(new System.Drawing.Font(this.Font.Name, this.Font.Size - 2, System.Drawing.FontStyle.Regular), controls);
            this._c.OnFontsChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the learn timeout box starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this._grpOutputs = new System.Windows.Forms.GroupBox();
            this._lstOutputs = new System.Windows.Forms.ListBox();
            this._pnlOutputs = new System.Windows.Forms.Panel();
            this._grpInputs = new System.Windows.Forms.GroupBox();
            this._pnlInputs = new System.Windows.Forms.Panel();
            this._lstInputs = new System.Windows.Forms.ListBox();
            this._grpInterface = new System.Windows.Forms.GroupBox();
            this._chkStopAfterLearn = new System.Windows.Forms.CheckBox();
            this._chkKeyToLearn = new System.Windows.Forms.CheckBox();
            this._grpInterfaceChannel = new System.Windows.Forms.GroupBox();
            this._pnlInterfaces = new System.Windows.Forms.Panel();
            this._lstInterfaces = new System.Windows.Forms.ListBox();
            this._grpLearn = new System.Windows.Forms.GroupBox();
            this._numLearnTimeout = new System.Windows.Forms.NumericUpDown();
            this._lblLearnTimeout = new System.Windows.Forms.Label();
            this._chkLearnTimeout = new System.Windows.Forms.CheckBox();
            this._grpOutputs.SuspendLayout();
            this._grpInputs.SuspendLayout();
            this._grpInterface.SuspendLayout();
            this._grpInterfaceChannel.SuspendLayout();
            this._grpLearn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numLearnTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // _grpOutputs
            // 
            this._grpOutputs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._grpOutputs.Controls.Add(this._lstOutputs);
            this._grpOutputs.Controls.Add(this._pnlOutputs);
            this._grpOutputs.Location = new System.Drawing.Point(328, 4);
            this._grpOutputs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._grpOutputs.Name = "_grpOutputs";
            this._grpOutputs.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._grpOutputs.Size = new System.Drawing.Size(308, 248);
            this._grpOutputs.TabIndex = 3;
            this._grpOutputs.TabStop = false;
            this._grpOutputs.Text = "Output Settings";
            // 
            // _lstOutputs
            // 
            this._lstOutputs.FormattingEnabled = true;
            this._lstOutputs.ItemHeight = 22;
            this._lstOutputs.Location = new System.Drawing.Point(7, 30);
            this._lstOutputs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._lstOutputs.Name = "_lstOutputs";
            this._lstOutputs.Size = new System.Drawing.Size(39, 114);
            this._lstOutputs.TabIndex = 3;
            // 
            // _pnlOutputs
            // 
            this._pnlOutputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._pnlOutputs.Location = new System.Drawing.Point(52, 30);
            this._pnlOutputs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._pnlOutputs.Name = "_pnlOutputs";
            this._pnlOutputs.Size = new System.Drawing.Size(249, 210);
            this._pnlOutputs.TabIndex = 2;
            // 
            // _grpInputs
            // 
            this._grpInputs.Controls.Add(this._pnlInputs);
            this._grpInputs.Controls.Add(this._lstInputs);
            this._grpInputs.Location = new System.Drawing.Point(3, 4);
            this._grpInputs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._grpInputs.Name = "_grpInputs";
            this._grpInputs.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._grpInputs.Size = new System.Drawing.Size(319, 160);
            this._grpInputs.TabIndex = 2;
            this._grpInputs.TabStop = false;
            this._grpInputs.Text = "Input Settings";
            // 
            // _pnlInputs
            // 
            this._pnlInputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._pnlInputs.Location = new System.Drawing.Point(52, 30);
            this._pnlInputs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._pnlInputs.Name = "_pnlInputs";
            this._pnlInputs.Size = new System.Drawing.Size(260, 113);
            this._pnlInputs.TabIndex = 1;
            // 
            // _lstInputs
            // 
            this._lstInputs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this._lstInputs.FormattingEnabled = true;
            this._lstInputs.ItemHeight = 22;
            this._lstInputs.Location = new System.Drawing.Point(7, 30);
            this._lstInputs.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._lstInputs.Name = "_lstInputs";
            this._lstInputs.Size = new System.Drawing.Size(39, 92);
            this._lstInputs.TabIndex = 0;
            // 
            // _grpInterface
            // 
            this._grpInterface.Controls.Add(this._chkStopAfterLearn);
            this._grpInterface.Controls.Add(this._chkKeyToLearn);
            this._grpInterface.Controls.Add(this._grpInterfaceChannel);
            this._grpInterface.Location = new System.Drawing.Point(3, 171);
            this._grpInterface.Name = "_grpInterface";
            this._grpInterface.Size = new System.Drawing.Size(319, 325);
            this._grpInterface.TabIndex = 64;
            this._grpInterface.TabStop = false;
            this._grpInterface.Text = "Machine Interface";
            // 
            // _chkStopAfterLearn
            // 
            this._chkStopAfterLearn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._chkStopAfterLearn.AutoSize = true;
            this._chkStopAfterLearn.Location = new System.Drawing.Point(132, 292);
            this._chkStopAfterLearn.Name = "_chkStopAfterLearn";
            this._chkStopAfterLearn.Size = new System.Drawing.Size(157, 27);
            this._chkStopAfterLearn.TabIndex = 67;
            this._chkStopAfterLearn.Text = "Stop After Learn";
            this._chkStopAfterLearn.UseVisualStyleBackColor = true;
            // 
            // _chkKeyToLearn
            // 
            this._chkKeyToLearn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._chkKeyToLearn.AutoSize = true;
            this._chkKeyToLearn.Location = new System.Drawing.Point(6, 292);
            this._chkKeyToLearn.Name = "_chkKeyToLearn";
            this._chkKeyToLearn.Size = new System.Drawing.Size(127, 27);
            this._chkKeyToLearn.TabIndex = 66;
            this._chkKeyToLearn.Text = "Key to Learn";
            this._chkKeyToLearn.UseVisualStyleBackColor = true;
            // 
            // _grpInterfaceChannel
            // 
            this._grpInterfaceChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._grpInterfaceChannel.Controls.Add(this._pnlInterfaces);
            this._grpInterfaceChannel.Controls.Add(this._lstInterfaces);
            this._grpInterfaceChannel.Location = new System.Drawing.Point(6, 22);
            this._grpInterfaceChannel.Name = "_grpInterfaceChannel";
            this._grpInterfaceChannel.Size = new System.Drawing.Size(307, 269);
            this._grpInterfaceChannel.TabIndex = 65;
            this._grpInterfaceChannel.TabStop = false;
            this._grpInterfaceChannel.Text = "Channel";
            // 
            // _pnlInterfaces
            // 
            this._pnlInterfaces.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._pnlInterfaces.Location = new System.Drawing.Point(53, 23);
            this._pnlInterfaces.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._pnlInterfaces.Name = "_pnlInterfaces";
            this._pnlInterfaces.Size = new System.Drawing.Size(248, 239);
            this._pnlInterfaces.TabIndex = 65;
            // 
            // _lstInterfaces
            // 
            this._lstInterfaces.FormattingEnabled = true;
            this._lstInterfaces.ItemHeight = 22;
            this._lstInterfaces.Location = new System.Drawing.Point(6, 23);
            this._lstInterfaces.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._lstInterfaces.Name = "_lstInterfaces";
            this._lstInterfaces.Size = new System.Drawing.Size(39, 92);
            this._lstInterfaces.TabIndex = 64;
            // 
            // _grpLearn
            // 
            this._grpLearn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._grpLearn.Controls.Add(this._numLearnTimeout);
            this._grpLearn.Controls.Add(this._lblLearnTimeout);
            this._grpLearn.Controls.Add(this._chkLearnTimeout);
            this._grpLearn.Location = new System.Drawing.Point(328, 259);
            this._grpLearn.Name = "_grpLearn";
            this._grpLearn.Size = new System.Drawing.Size(308, 237);
            this._grpLearn.TabIndex = 65;
            this._grpLearn.TabStop = false;
            this._grpLearn.Text = "Learn Settings";
            // 
            // _numLearnTimeout
            // 
            this._numLearnTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._numLearnTimeout.Enabled = false;
            this._numLearnTimeout.Font = new System.Drawing.Font("Trebuchet MS", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._numLearnTimeout.Location = new System.Drawing.Point(197, 63);
            this._numLearnTimeout.Name = "_numLearnTimeout";
            this._numLearnTimeout.Size = new System.Drawing.Size(105, 27);
            this._numLearnTimeout.TabIndex = 7;
            this._numLearnTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // _lblLearnTimeout
            // 
            this._lblLearnTimeout.AutoSize = true;
            this._lblLearnTimeout.BackColor = System.Drawing.SystemColors.Control;
            this._lblLearnTimeout.Font = new System.Drawing.Font("Trebuchet MS", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblLearnTimeout.Location = new System.Drawing.Point(3, 65);
            this._lblLearnTimeout.Margin = new System.Windows.Forms.Padding(0);
            this._lblLearnTimeout.Name = "_lblLearnTimeout";
            this._lblLearnTimeout.Size = new System.Drawing.Size(151, 23);
            this._lblLearnTimeout.TabIndex = 6;
            this._lblLearnTimeout.Text = "Learn Timeout (s):";
            // 
            // _chkLearnTimeout
            // 
            this._chkLearnTimeout.AutoSize = true;
            this._chkLearnTimeout.BackColor = System.Drawing.SystemColors.Control;
            this._chkLearnTimeout.Font = new System.Drawing.Font("Trebuchet MS", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chkLearnTimeout.Location = new System.Drawing.Point(7, 38);
            this._chkLearnTimeout.Margin = new System.Windows.Forms.Padding(0);
            this._chkLearnTimeout.Name = "_chkLearnTimeout";
            this._chkLearnTimeout.Size = new System.Drawing.Size(197, 27);
            this._chkLearnTimeout.TabIndex = 5;
            this._chkLearnTimeout.Text = "Enable Learn Timeout";
            this._chkLearnTimeout.UseVisualStyleBackColor = false;
            // 
            // InterfaceSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 22F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._grpLearn);
            this.Controls.Add(this._grpInterface);
            this.Controls.Add(this._grpOutputs);
            this.Controls.Add(this._grpInputs);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "InterfaceSettingsControl";
            this.Size = new System.Drawing.Size(639, 499);
            this._grpOutputs.ResumeLayout(false);
            this._grpInputs.ResumeLayout(false);
            this._grpInterface.ResumeLayout(false);
            this._grpInterface.PerformLayout();
            this._grpInterfaceChannel.ResumeLayout(false);
            this._grpLearn.ResumeLayout(false);
            this._grpLearn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numLearnTimeout)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
