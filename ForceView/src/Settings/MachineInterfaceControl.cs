/*
 * A settings panel with five group boxes of relay and output controls that passes itself to a
 * MachineInterfaceController, which the Controller property exposes. Designer code builds and
 * places every control. When the font changes, each group box takes a regular-style copy of the
 * control's font, and each box's own child controls take a font two points smaller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Cfm.Controller;

namespace ForceView.Settings
{
	public class MachineInterfaceControl : UserControl, IController
	{
		#region Properties

		public ControllerBase Controller { get { return _c; } }
		/// <summary>
		/// Set once in the constructor and returned by Controller.
		/// </summary>
		private MachineInterfaceController _c;

		#endregion

		#region Constructor

		public MachineInterfaceControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

      // Created only after InitializeComponent, so all child controls already exist when the
      // controller receives this control.
      _c = new MachineInterfaceController(this);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			// Dispose existing fonts
			Control[] rootControls =
			{
				_grpAux,
				_grpChopper,
				_grpLearnRelay,
				_grpOKRelay,
				_grpSDRelay
			};

			SettingsForm.DisposeFonts(rootControls);

			// Set the new fonts
			Font f = new Font(Font, FontStyle.Regular);
			// One Font instance is shared by all five group boxes.
			SettingsForm.SetFonts(f, rootControls);

			// Only the direct children of each group box are reached here; anything nested deeper
			// keeps its font.
			foreach (Control ctrl in rootControls)
			{
				SettingsForm.DisposeFonts(ctrl.Controls);
				// A new font is built for each group, for example 10F gives 8F. A control font of
				// 2 points or less gives a size the Font constructor rejects.
				f = new Font(Font.Name, Font.Size - 2.0f, FontStyle.Regular);
				SettingsForm.SetFonts(f, ctrl.Controls);
			}
		}

		#endregion

		#region Disposal

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so this guard is what skips disposal
			// when it is null.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion

		private IContainer components;
		private ComboBox _cbAuxMode;
		private Label _lblAuxMode;
		private Label _lblAuxDuration;
		private ComboBox _cbAuxState;
		private Label _lblAuxState;
		private ComboBox _cbAuxRelay;
		private Label _lblAuxRelay;
		private Label _lblAuxDelay;
		private CheckBox _chkChopLearn;
		private CheckBox _chkChopRun;
		private ComboBox _cbChopperStation;
		private Label _lblChopperStation;
		private Label _lblChopperDuration;
		private ComboBox _cbChopperRelay;
		private Label _lblChopperRelay;
		private Label _lblChopperDelay;
		private Label _lblSDTimer;
		private ComboBox _cbLearnState;
		private Label _lblLearnState;
		private ComboBox _cbLearnRelay;
		private Label _lblLearnRelay;
		private ComboBox _cbSDReset;
		private Label _lblSDReset;
		private ComboBox _cbSDState;
		private Label _lblSDState;
		private ComboBox _cbSDRelay;
		private Label _lblSDRelay;
		private Label _lblOKDuration;
		private ComboBox _cbOKState;
		private Label _lblOKState;
		private ComboBox _cbOKRelay;
		private Label _lblOKRelay;
		private Label _lblOKDelay;
		private NumericUpDown _numOKDelay;
		private NumericUpDown _numOKDuration;
		private NumericUpDown _numChopperDuration;
		private NumericUpDown _numChopperDelay;
		private NumericUpDown _numAuxDuration;
		private NumericUpDown _numAuxDelay;
		private NumericUpDown _numSDTimer;
		private GroupBox _grpOKRelay;
		private GroupBox _grpSDRelay;
		private GroupBox _grpLearnRelay;
		private GroupBox _grpChopper;
		private GroupBox _grpAux;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._cbAuxMode = new System.Windows.Forms.ComboBox();
			this._lblAuxMode = new System.Windows.Forms.Label();
			this._lblAuxDuration = new System.Windows.Forms.Label();
			this._cbAuxState = new System.Windows.Forms.ComboBox();
			this._lblAuxState = new System.Windows.Forms.Label();
			this._cbAuxRelay = new System.Windows.Forms.ComboBox();
			this._lblAuxRelay = new System.Windows.Forms.Label();
			this._lblAuxDelay = new System.Windows.Forms.Label();
			this._chkChopLearn = new System.Windows.Forms.CheckBox();
			this._chkChopRun = new System.Windows.Forms.CheckBox();
			this._cbChopperStation = new System.Windows.Forms.ComboBox();
			this._lblChopperStation = new System.Windows.Forms.Label();
			this._lblChopperDuration = new System.Windows.Forms.Label();
			this._cbChopperRelay = new System.Windows.Forms.ComboBox();
			this._lblChopperRelay = new System.Windows.Forms.Label();
			this._lblChopperDelay = new System.Windows.Forms.Label();
			this._lblSDTimer = new System.Windows.Forms.Label();
			this._cbLearnState = new System.Windows.Forms.ComboBox();
			this._lblLearnState = new System.Windows.Forms.Label();
			this._cbLearnRelay = new System.Windows.Forms.ComboBox();
			this._lblLearnRelay = new System.Windows.Forms.Label();
			this._cbSDReset = new System.Windows.Forms.ComboBox();
			this._lblSDReset = new System.Windows.Forms.Label();
			this._cbSDState = new System.Windows.Forms.ComboBox();
			this._lblSDState = new System.Windows.Forms.Label();
			this._cbSDRelay = new System.Windows.Forms.ComboBox();
			this._lblSDRelay = new System.Windows.Forms.Label();
			this._lblOKDuration = new System.Windows.Forms.Label();
			this._cbOKState = new System.Windows.Forms.ComboBox();
			this._lblOKState = new System.Windows.Forms.Label();
			this._cbOKRelay = new System.Windows.Forms.ComboBox();
			this._lblOKRelay = new System.Windows.Forms.Label();
			this._lblOKDelay = new System.Windows.Forms.Label();
			this._numOKDelay = new System.Windows.Forms.NumericUpDown();
			this._numOKDuration = new System.Windows.Forms.NumericUpDown();
			this._numChopperDuration = new System.Windows.Forms.NumericUpDown();
			this._numChopperDelay = new System.Windows.Forms.NumericUpDown();
			this._numAuxDuration = new System.Windows.Forms.NumericUpDown();
			this._numAuxDelay = new System.Windows.Forms.NumericUpDown();
			this._numSDTimer = new System.Windows.Forms.NumericUpDown();
			this._grpOKRelay = new System.Windows.Forms.GroupBox();
			this._grpSDRelay = new System.Windows.Forms.GroupBox();
			this._grpLearnRelay = new System.Windows.Forms.GroupBox();
			this._grpChopper = new System.Windows.Forms.GroupBox();
			this._grpAux = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label lblAuxDurationUnits = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblAuxDelayUnits = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblChopDurationUnits = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblChopDelayUnits = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblSDDurationUnits = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblOKDurationUnits = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblOKStateUnits = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._numOKDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numOKDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numChopperDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numChopperDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numAuxDuration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numAuxDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numSDTimer)).BeginInit();
			this._grpOKRelay.SuspendLayout();
			this._grpSDRelay.SuspendLayout();
			this._grpLearnRelay.SuspendLayout();
			this._grpChopper.SuspendLayout();
			this._grpAux.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblAuxDurationUnits
			// 
			lblAuxDurationUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lblAuxDurationUnits.AutoSize = true;
			lblAuxDurationUnits.BackColor = System.Drawing.SystemColors.Control;
			lblAuxDurationUnits.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			lblAuxDurationUnits.Location = new System.Drawing.Point(187, 125);
			lblAuxDurationUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblAuxDurationUnits.Name = "lblAuxDurationUnits";
			lblAuxDurationUnits.Size = new System.Drawing.Size(25, 18);
			lblAuxDurationUnits.TabIndex = 49;
			lblAuxDurationUnits.Text = "ms";
			// 
			// lblAuxDelayUnits
			// 
			lblAuxDelayUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lblAuxDelayUnits.AutoSize = true;
			lblAuxDelayUnits.BackColor = System.Drawing.SystemColors.Control;
			lblAuxDelayUnits.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			lblAuxDelayUnits.Location = new System.Drawing.Point(187, 101);
			lblAuxDelayUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblAuxDelayUnits.Name = "lblAuxDelayUnits";
			lblAuxDelayUnits.Size = new System.Drawing.Size(25, 18);
			lblAuxDelayUnits.TabIndex = 46;
			lblAuxDelayUnits.Text = "ms";
			// 
			// lblChopDurationUnits
			// 
			lblChopDurationUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lblChopDurationUnits.AutoSize = true;
			lblChopDurationUnits.BackColor = System.Drawing.SystemColors.Control;
			lblChopDurationUnits.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			lblChopDurationUnits.Location = new System.Drawing.Point(187, 102);
			lblChopDurationUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblChopDurationUnits.Name = "lblChopDurationUnits";
			lblChopDurationUnits.Size = new System.Drawing.Size(25, 18);
			lblChopDurationUnits.TabIndex = 36;
			lblChopDurationUnits.Text = "ms";
			// 
			// lblChopDelayUnits
			// 
			lblChopDelayUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lblChopDelayUnits.AutoSize = true;
			lblChopDelayUnits.BackColor = System.Drawing.SystemColors.Control;
			lblChopDelayUnits.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			lblChopDelayUnits.Location = new System.Drawing.Point(187, 79);
			lblChopDelayUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblChopDelayUnits.Name = "lblChopDelayUnits";
			lblChopDelayUnits.Size = new System.Drawing.Size(25, 18);
			lblChopDelayUnits.TabIndex = 33;
			lblChopDelayUnits.Text = "ms";
			// 
			// lblSDDurationUnits
			// 
			lblSDDurationUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lblSDDurationUnits.AutoSize = true;
			lblSDDurationUnits.BackColor = System.Drawing.SystemColors.Control;
			lblSDDurationUnits.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			lblSDDurationUnits.Location = new System.Drawing.Point(187, 101);
			lblSDDurationUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblSDDurationUnits.Name = "lblSDDurationUnits";
			lblSDDurationUnits.Size = new System.Drawing.Size(25, 18);
			lblSDDurationUnits.TabIndex = 20;
			lblSDDurationUnits.Text = "ms";
			// 
			// lblOKDurationUnits
			// 
			lblOKDurationUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lblOKDurationUnits.AutoSize = true;
			lblOKDurationUnits.BackColor = System.Drawing.SystemColors.Control;
			lblOKDurationUnits.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			lblOKDurationUnits.Location = new System.Drawing.Point(187, 101);
			lblOKDurationUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblOKDurationUnits.Name = "lblOKDurationUnits";
			lblOKDurationUnits.Size = new System.Drawing.Size(25, 18);
			lblOKDurationUnits.TabIndex = 10;
			lblOKDurationUnits.Text = "ms";
			// 
			// lblOKStateUnits
			// 
			lblOKStateUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			lblOKStateUnits.AutoSize = true;
			lblOKStateUnits.BackColor = System.Drawing.SystemColors.Control;
			lblOKStateUnits.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			lblOKStateUnits.Location = new System.Drawing.Point(187, 78);
			lblOKStateUnits.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			lblOKStateUnits.Name = "lblOKStateUnits";
			lblOKStateUnits.Size = new System.Drawing.Size(25, 18);
			lblOKStateUnits.TabIndex = 7;
			lblOKStateUnits.Text = "ms";
			// 
			// _cbAuxMode
			// 
			this._cbAuxMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbAuxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbAuxMode.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbAuxMode.FormattingEnabled = true;
			this._cbAuxMode.Location = new System.Drawing.Point(114, 21);
			this._cbAuxMode.Margin = new System.Windows.Forms.Padding(2);
			this._cbAuxMode.Name = "_cbAuxMode";
			this._cbAuxMode.Size = new System.Drawing.Size(93, 26);
			this._cbAuxMode.TabIndex = 39;
			// 
			// _lblAuxMode
			// 
			this._lblAuxMode.AutoSize = true;
			this._lblAuxMode.BackColor = System.Drawing.SystemColors.Control;
			this._lblAuxMode.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblAuxMode.Location = new System.Drawing.Point(5, 24);
			this._lblAuxMode.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblAuxMode.Name = "_lblAuxMode";
			this._lblAuxMode.Size = new System.Drawing.Size(44, 18);
			this._lblAuxMode.TabIndex = 38;
			this._lblAuxMode.Text = "Mode:";
			// 
			// _lblAuxDuration
			// 
			this._lblAuxDuration.AutoSize = true;
			this._lblAuxDuration.BackColor = System.Drawing.SystemColors.Control;
			this._lblAuxDuration.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblAuxDuration.Location = new System.Drawing.Point(5, 125);
			this._lblAuxDuration.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblAuxDuration.Name = "_lblAuxDuration";
			this._lblAuxDuration.Size = new System.Drawing.Size(63, 18);
			this._lblAuxDuration.TabIndex = 47;
			this._lblAuxDuration.Text = "Duration:";
			// 
			// _cbAuxState
			// 
			this._cbAuxState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbAuxState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbAuxState.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbAuxState.FormattingEnabled = true;
			this._cbAuxState.Location = new System.Drawing.Point(114, 74);
			this._cbAuxState.Margin = new System.Windows.Forms.Padding(2);
			this._cbAuxState.Name = "_cbAuxState";
			this._cbAuxState.Size = new System.Drawing.Size(93, 26);
			this._cbAuxState.TabIndex = 43;
			// 
			// _lblAuxState
			// 
			this._lblAuxState.AutoSize = true;
			this._lblAuxState.BackColor = System.Drawing.SystemColors.Control;
			this._lblAuxState.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblAuxState.Location = new System.Drawing.Point(5, 76);
			this._lblAuxState.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblAuxState.Name = "_lblAuxState";
			this._lblAuxState.Size = new System.Drawing.Size(44, 18);
			this._lblAuxState.TabIndex = 42;
			this._lblAuxState.Text = "State:";
			// 
			// _cbAuxRelay
			// 
			this._cbAuxRelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbAuxRelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbAuxRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbAuxRelay.FormattingEnabled = true;
			this._cbAuxRelay.Location = new System.Drawing.Point(114, 47);
			this._cbAuxRelay.Margin = new System.Windows.Forms.Padding(2);
			this._cbAuxRelay.Name = "_cbAuxRelay";
			this._cbAuxRelay.Size = new System.Drawing.Size(93, 26);
			this._cbAuxRelay.TabIndex = 41;
			// 
			// _lblAuxRelay
			// 
			this._lblAuxRelay.AutoSize = true;
			this._lblAuxRelay.BackColor = System.Drawing.SystemColors.Control;
			this._lblAuxRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblAuxRelay.Location = new System.Drawing.Point(5, 50);
			this._lblAuxRelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblAuxRelay.Name = "_lblAuxRelay";
			this._lblAuxRelay.Size = new System.Drawing.Size(44, 18);
			this._lblAuxRelay.TabIndex = 40;
			this._lblAuxRelay.Text = "Relay:";
			// 
			// _lblAuxDelay
			// 
			this._lblAuxDelay.AutoSize = true;
			this._lblAuxDelay.BackColor = System.Drawing.SystemColors.Control;
			this._lblAuxDelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblAuxDelay.Location = new System.Drawing.Point(5, 101);
			this._lblAuxDelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblAuxDelay.Name = "_lblAuxDelay";
			this._lblAuxDelay.Size = new System.Drawing.Size(44, 18);
			this._lblAuxDelay.TabIndex = 44;
			this._lblAuxDelay.Text = "Delay:";
			// 
			// _chkChopLearn
			// 
			this._chkChopLearn.AutoSize = true;
			this._chkChopLearn.BackColor = System.Drawing.SystemColors.Control;
			this._chkChopLearn.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._chkChopLearn.Location = new System.Drawing.Point(99, 128);
			this._chkChopLearn.Margin = new System.Windows.Forms.Padding(2);
			this._chkChopLearn.Name = "_chkChopLearn";
			this._chkChopLearn.Size = new System.Drawing.Size(104, 22);
			this._chkChopLearn.TabIndex = 51;
			this._chkChopLearn.Text = "Chop in learn";
			this._chkChopLearn.UseVisualStyleBackColor = false;
			// 
			// _chkChopRun
			// 
			this._chkChopRun.AutoSize = true;
			this._chkChopRun.BackColor = System.Drawing.SystemColors.Control;
			this._chkChopRun.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._chkChopRun.Location = new System.Drawing.Point(7, 128);
			this._chkChopRun.Margin = new System.Windows.Forms.Padding(2);
			this._chkChopRun.Name = "_chkChopRun";
			this._chkChopRun.Size = new System.Drawing.Size(94, 22);
			this._chkChopRun.TabIndex = 50;
			this._chkChopRun.Text = "Chop in run";
			this._chkChopRun.UseVisualStyleBackColor = false;
			// 
			// _cbChopperStation
			// 
			this._cbChopperStation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbChopperStation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbChopperStation.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbChopperStation.FormattingEnabled = true;
			this._cbChopperStation.Location = new System.Drawing.Point(114, 51);
			this._cbChopperStation.Margin = new System.Windows.Forms.Padding(2);
			this._cbChopperStation.Name = "_cbChopperStation";
			this._cbChopperStation.Size = new System.Drawing.Size(93, 26);
			this._cbChopperStation.TabIndex = 30;
			// 
			// _lblChopperStation
			// 
			this._lblChopperStation.AutoSize = true;
			this._lblChopperStation.BackColor = System.Drawing.SystemColors.Control;
			this._lblChopperStation.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblChopperStation.Location = new System.Drawing.Point(5, 53);
			this._lblChopperStation.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblChopperStation.Name = "_lblChopperStation";
			this._lblChopperStation.Size = new System.Drawing.Size(88, 18);
			this._lblChopperStation.TabIndex = 29;
			this._lblChopperStation.Text = "Chop Station:";
			// 
			// _lblChopperDuration
			// 
			this._lblChopperDuration.AutoSize = true;
			this._lblChopperDuration.BackColor = System.Drawing.SystemColors.Control;
			this._lblChopperDuration.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblChopperDuration.Location = new System.Drawing.Point(5, 102);
			this._lblChopperDuration.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblChopperDuration.Name = "_lblChopperDuration";
			this._lblChopperDuration.Size = new System.Drawing.Size(63, 18);
			this._lblChopperDuration.TabIndex = 34;
			this._lblChopperDuration.Text = "Duration:";
			// 
			// _cbChopperRelay
			// 
			this._cbChopperRelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbChopperRelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbChopperRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbChopperRelay.FormattingEnabled = true;
			this._cbChopperRelay.Location = new System.Drawing.Point(114, 25);
			this._cbChopperRelay.Margin = new System.Windows.Forms.Padding(2);
			this._cbChopperRelay.Name = "_cbChopperRelay";
			this._cbChopperRelay.Size = new System.Drawing.Size(93, 26);
			this._cbChopperRelay.TabIndex = 28;
			// 
			// _lblChopperRelay
			// 
			this._lblChopperRelay.AutoSize = true;
			this._lblChopperRelay.BackColor = System.Drawing.SystemColors.Control;
			this._lblChopperRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblChopperRelay.Location = new System.Drawing.Point(5, 27);
			this._lblChopperRelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblChopperRelay.Name = "_lblChopperRelay";
			this._lblChopperRelay.Size = new System.Drawing.Size(44, 18);
			this._lblChopperRelay.TabIndex = 27;
			this._lblChopperRelay.Text = "Relay:";
			// 
			// _lblChopperDelay
			// 
			this._lblChopperDelay.AutoSize = true;
			this._lblChopperDelay.BackColor = System.Drawing.SystemColors.Control;
			this._lblChopperDelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblChopperDelay.Location = new System.Drawing.Point(5, 79);
			this._lblChopperDelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblChopperDelay.Name = "_lblChopperDelay";
			this._lblChopperDelay.Size = new System.Drawing.Size(44, 18);
			this._lblChopperDelay.TabIndex = 31;
			this._lblChopperDelay.Text = "Delay:";
			// 
			// _lblSDTimer
			// 
			this._lblSDTimer.AutoSize = true;
			this._lblSDTimer.BackColor = System.Drawing.SystemColors.Control;
			this._lblSDTimer.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblSDTimer.Location = new System.Drawing.Point(5, 101);
			this._lblSDTimer.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblSDTimer.Name = "_lblSDTimer";
			this._lblSDTimer.Size = new System.Drawing.Size(101, 18);
			this._lblSDTimer.TabIndex = 18;
			this._lblSDTimer.Text = "Timer duration:";
			// 
			// _cbLearnState
			// 
			this._cbLearnState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbLearnState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbLearnState.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbLearnState.FormattingEnabled = true;
			this._cbLearnState.Location = new System.Drawing.Point(114, 47);
			this._cbLearnState.Margin = new System.Windows.Forms.Padding(2);
			this._cbLearnState.Name = "_cbLearnState";
			this._cbLearnState.Size = new System.Drawing.Size(93, 26);
			this._cbLearnState.TabIndex = 25;
			// 
			// _lblLearnState
			// 
			this._lblLearnState.AutoSize = true;
			this._lblLearnState.BackColor = System.Drawing.SystemColors.Control;
			this._lblLearnState.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblLearnState.Location = new System.Drawing.Point(5, 50);
			this._lblLearnState.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblLearnState.Name = "_lblLearnState";
			this._lblLearnState.Size = new System.Drawing.Size(44, 18);
			this._lblLearnState.TabIndex = 24;
			this._lblLearnState.Text = "State:";
			// 
			// _cbLearnRelay
			// 
			this._cbLearnRelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbLearnRelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbLearnRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbLearnRelay.FormattingEnabled = true;
			this._cbLearnRelay.Location = new System.Drawing.Point(114, 21);
			this._cbLearnRelay.Margin = new System.Windows.Forms.Padding(2);
			this._cbLearnRelay.Name = "_cbLearnRelay";
			this._cbLearnRelay.Size = new System.Drawing.Size(93, 26);
			this._cbLearnRelay.TabIndex = 23;
			// 
			// _lblLearnRelay
			// 
			this._lblLearnRelay.AutoSize = true;
			this._lblLearnRelay.BackColor = System.Drawing.SystemColors.Control;
			this._lblLearnRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblLearnRelay.Location = new System.Drawing.Point(5, 24);
			this._lblLearnRelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblLearnRelay.Name = "_lblLearnRelay";
			this._lblLearnRelay.Size = new System.Drawing.Size(44, 18);
			this._lblLearnRelay.TabIndex = 22;
			this._lblLearnRelay.Text = "Relay:";
			// 
			// _cbSDReset
			// 
			this._cbSDReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbSDReset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbSDReset.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbSDReset.FormattingEnabled = true;
			this._cbSDReset.Location = new System.Drawing.Point(114, 74);
			this._cbSDReset.Margin = new System.Windows.Forms.Padding(2);
			this._cbSDReset.Name = "_cbSDReset";
			this._cbSDReset.Size = new System.Drawing.Size(93, 26);
			this._cbSDReset.TabIndex = 17;
			// 
			// _lblSDReset
			// 
			this._lblSDReset.AutoSize = true;
			this._lblSDReset.BackColor = System.Drawing.SystemColors.Control;
			this._lblSDReset.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblSDReset.Location = new System.Drawing.Point(5, 76);
			this._lblSDReset.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblSDReset.Name = "_lblSDReset";
			this._lblSDReset.Size = new System.Drawing.Size(94, 18);
			this._lblSDReset.TabIndex = 16;
			this._lblSDReset.Text = "Reset method:";
			// 
			// _cbSDState
			// 
			this._cbSDState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbSDState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbSDState.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbSDState.FormattingEnabled = true;
			this._cbSDState.Location = new System.Drawing.Point(114, 47);
			this._cbSDState.Margin = new System.Windows.Forms.Padding(2);
			this._cbSDState.Name = "_cbSDState";
			this._cbSDState.Size = new System.Drawing.Size(93, 26);
			this._cbSDState.TabIndex = 15;
			// 
			// _lblSDState
			// 
			this._lblSDState.AutoSize = true;
			this._lblSDState.BackColor = System.Drawing.SystemColors.Control;
			this._lblSDState.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblSDState.Location = new System.Drawing.Point(5, 50);
			this._lblSDState.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblSDState.Name = "_lblSDState";
			this._lblSDState.Size = new System.Drawing.Size(44, 18);
			this._lblSDState.TabIndex = 14;
			this._lblSDState.Text = "State:";
			// 
			// _cbSDRelay
			// 
			this._cbSDRelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbSDRelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbSDRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbSDRelay.FormattingEnabled = true;
			this._cbSDRelay.Location = new System.Drawing.Point(114, 21);
			this._cbSDRelay.Margin = new System.Windows.Forms.Padding(2);
			this._cbSDRelay.Name = "_cbSDRelay";
			this._cbSDRelay.Size = new System.Drawing.Size(93, 26);
			this._cbSDRelay.TabIndex = 13;
			// 
			// _lblSDRelay
			// 
			this._lblSDRelay.AutoSize = true;
			this._lblSDRelay.BackColor = System.Drawing.SystemColors.Control;
			this._lblSDRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblSDRelay.Location = new System.Drawing.Point(5, 24);
			this._lblSDRelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblSDRelay.Name = "_lblSDRelay";
			this._lblSDRelay.Size = new System.Drawing.Size(44, 18);
			this._lblSDRelay.TabIndex = 12;
			this._lblSDRelay.Text = "Relay:";
			// 
			// _lblOKDuration
			// 
			this._lblOKDuration.AutoSize = true;
			this._lblOKDuration.BackColor = System.Drawing.SystemColors.Control;
			this._lblOKDuration.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblOKDuration.Location = new System.Drawing.Point(5, 99);
			this._lblOKDuration.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblOKDuration.Name = "_lblOKDuration";
			this._lblOKDuration.Size = new System.Drawing.Size(63, 18);
			this._lblOKDuration.TabIndex = 8;
			this._lblOKDuration.Text = "Duration:";
			// 
			// _cbOKState
			// 
			this._cbOKState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbOKState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbOKState.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbOKState.FormattingEnabled = true;
			this._cbOKState.Location = new System.Drawing.Point(114, 50);
			this._cbOKState.Margin = new System.Windows.Forms.Padding(2);
			this._cbOKState.Name = "_cbOKState";
			this._cbOKState.Size = new System.Drawing.Size(93, 26);
			this._cbOKState.TabIndex = 4;
			// 
			// _lblOKState
			// 
			this._lblOKState.AutoSize = true;
			this._lblOKState.BackColor = System.Drawing.SystemColors.Control;
			this._lblOKState.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblOKState.Location = new System.Drawing.Point(5, 50);
			this._lblOKState.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblOKState.Name = "_lblOKState";
			this._lblOKState.Size = new System.Drawing.Size(44, 18);
			this._lblOKState.TabIndex = 3;
			this._lblOKState.Text = "State:";
			// 
			// _cbOKRelay
			// 
			this._cbOKRelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cbOKRelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbOKRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._cbOKRelay.FormattingEnabled = true;
			this._cbOKRelay.Location = new System.Drawing.Point(114, 24);
			this._cbOKRelay.Margin = new System.Windows.Forms.Padding(2);
			this._cbOKRelay.Name = "_cbOKRelay";
			this._cbOKRelay.Size = new System.Drawing.Size(93, 26);
			this._cbOKRelay.TabIndex = 2;
			// 
			// _lblOKRelay
			// 
			this._lblOKRelay.AutoSize = true;
			this._lblOKRelay.BackColor = System.Drawing.SystemColors.Control;
			this._lblOKRelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblOKRelay.Location = new System.Drawing.Point(5, 26);
			this._lblOKRelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblOKRelay.Name = "_lblOKRelay";
			this._lblOKRelay.Size = new System.Drawing.Size(44, 18);
			this._lblOKRelay.TabIndex = 1;
			this._lblOKRelay.Text = "Relay:";
			// 
			// _lblOKDelay
			// 
			this._lblOKDelay.AutoSize = true;
			this._lblOKDelay.BackColor = System.Drawing.SystemColors.Control;
			this._lblOKDelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._lblOKDelay.Location = new System.Drawing.Point(5, 75);
			this._lblOKDelay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this._lblOKDelay.Name = "_lblOKDelay";
			this._lblOKDelay.Size = new System.Drawing.Size(44, 18);
			this._lblOKDelay.TabIndex = 5;
			this._lblOKDelay.Text = "Delay:";
			// 
			// _numOKDelay
			// 
			this._numOKDelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._numOKDelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._numOKDelay.Location = new System.Drawing.Point(114, 76);
			this._numOKDelay.Margin = new System.Windows.Forms.Padding(2);
			this._numOKDelay.Name = "_numOKDelay";
			this._numOKDelay.Size = new System.Drawing.Size(68, 23);
			this._numOKDelay.TabIndex = 6;
			this._numOKDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _numOKDuration
			// 
			this._numOKDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._numOKDuration.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._numOKDuration.Location = new System.Drawing.Point(114, 100);
			this._numOKDuration.Margin = new System.Windows.Forms.Padding(2);
			this._numOKDuration.Name = "_numOKDuration";
			this._numOKDuration.Size = new System.Drawing.Size(68, 23);
			this._numOKDuration.TabIndex = 9;
			this._numOKDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _numChopperDuration
			// 
			this._numChopperDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._numChopperDuration.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._numChopperDuration.Location = new System.Drawing.Point(114, 101);
			this._numChopperDuration.Margin = new System.Windows.Forms.Padding(2);
			this._numChopperDuration.Name = "_numChopperDuration";
			this._numChopperDuration.Size = new System.Drawing.Size(68, 23);
			this._numChopperDuration.TabIndex = 35;
			this._numChopperDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _numChopperDelay
			// 
			this._numChopperDelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._numChopperDelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._numChopperDelay.Location = new System.Drawing.Point(114, 77);
			this._numChopperDelay.Margin = new System.Windows.Forms.Padding(2);
			this._numChopperDelay.Name = "_numChopperDelay";
			this._numChopperDelay.Size = new System.Drawing.Size(68, 23);
			this._numChopperDelay.TabIndex = 32;
			this._numChopperDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _numAuxDuration
			// 
			this._numAuxDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._numAuxDuration.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._numAuxDuration.Location = new System.Drawing.Point(114, 124);
			this._numAuxDuration.Margin = new System.Windows.Forms.Padding(2);
			this._numAuxDuration.Name = "_numAuxDuration";
			this._numAuxDuration.Size = new System.Drawing.Size(68, 23);
			this._numAuxDuration.TabIndex = 48;
			this._numAuxDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _numAuxDelay
			// 
			this._numAuxDelay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._numAuxDelay.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._numAuxDelay.Location = new System.Drawing.Point(114, 100);
			this._numAuxDelay.Margin = new System.Windows.Forms.Padding(2);
			this._numAuxDelay.Name = "_numAuxDelay";
			this._numAuxDelay.Size = new System.Drawing.Size(68, 23);
			this._numAuxDelay.TabIndex = 45;
			this._numAuxDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _numSDTimer
			// 
			this._numSDTimer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._numSDTimer.Font = new System.Drawing.Font("Trebuchet MS", 9.75F);
			this._numSDTimer.Location = new System.Drawing.Point(114, 100);
			this._numSDTimer.Margin = new System.Windows.Forms.Padding(2);
			this._numSDTimer.Name = "_numSDTimer";
			this._numSDTimer.Size = new System.Drawing.Size(68, 23);
			this._numSDTimer.TabIndex = 19;
			this._numSDTimer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// _grpOKRelay
			// 
			this._grpOKRelay.Controls.Add(this._lblOKRelay);
			this._grpOKRelay.Controls.Add(this._cbOKState);
			this._grpOKRelay.Controls.Add(this._lblOKDelay);
			this._grpOKRelay.Controls.Add(this._cbOKRelay);
			this._grpOKRelay.Controls.Add(this._lblOKState);
			this._grpOKRelay.Controls.Add(this._lblOKDuration);
			this._grpOKRelay.Controls.Add(lblOKStateUnits);
			this._grpOKRelay.Controls.Add(lblOKDurationUnits);
			this._grpOKRelay.Controls.Add(this._numOKDuration);
			this._grpOKRelay.Controls.Add(this._numOKDelay);
			this._grpOKRelay.Location = new System.Drawing.Point(2, 2);
			this._grpOKRelay.Margin = new System.Windows.Forms.Padding(2);
			this._grpOKRelay.Name = "_grpOKRelay";
			this._grpOKRelay.Padding = new System.Windows.Forms.Padding(2);
			this._grpOKRelay.Size = new System.Drawing.Size(215, 123);
			this._grpOKRelay.TabIndex = 54;
			this._grpOKRelay.TabStop = false;
			this._grpOKRelay.Text = "OK Relay";
			// 
			// _grpSDRelay
			// 
			this._grpSDRelay.Controls.Add(this._cbSDRelay);
			this._grpSDRelay.Controls.Add(this._lblSDRelay);
			this._grpSDRelay.Controls.Add(this._lblSDState);
			this._grpSDRelay.Controls.Add(this._cbSDState);
			this._grpSDRelay.Controls.Add(this._numSDTimer);
			this._grpSDRelay.Controls.Add(this._lblSDReset);
			this._grpSDRelay.Controls.Add(this._cbSDReset);
			this._grpSDRelay.Controls.Add(this._lblSDTimer);
			this._grpSDRelay.Controls.Add(lblSDDurationUnits);
			this._grpSDRelay.Location = new System.Drawing.Point(2, 130);
			this._grpSDRelay.Margin = new System.Windows.Forms.Padding(2);
			this._grpSDRelay.Name = "_grpSDRelay";
			this._grpSDRelay.Padding = new System.Windows.Forms.Padding(2);
			this._grpSDRelay.Size = new System.Drawing.Size(215, 125);
			this._grpSDRelay.TabIndex = 55;
			this._grpSDRelay.TabStop = false;
			this._grpSDRelay.Text = "Shutdown Relay";
			// 
			// _grpLearnRelay
			// 
			this._grpLearnRelay.Controls.Add(this._cbLearnRelay);
			this._grpLearnRelay.Controls.Add(this._lblLearnRelay);
			this._grpLearnRelay.Controls.Add(this._lblLearnState);
			this._grpLearnRelay.Controls.Add(this._cbLearnState);
			this._grpLearnRelay.Location = new System.Drawing.Point(2, 260);
			this._grpLearnRelay.Margin = new System.Windows.Forms.Padding(2);
			this._grpLearnRelay.Name = "_grpLearnRelay";
			this._grpLearnRelay.Padding = new System.Windows.Forms.Padding(2);
			this._grpLearnRelay.Size = new System.Drawing.Size(215, 75);
			this._grpLearnRelay.TabIndex = 56;
			this._grpLearnRelay.TabStop = false;
			this._grpLearnRelay.Text = "Learn Relay";
			// 
			// _grpChopper
			// 
			this._grpChopper.Controls.Add(this._lblChopperRelay);
			this._grpChopper.Controls.Add(this._lblChopperDelay);
			this._grpChopper.Controls.Add(this._cbChopperRelay);
			this._grpChopper.Controls.Add(this._lblChopperDuration);
			this._grpChopper.Controls.Add(this._lblChopperStation);
			this._grpChopper.Controls.Add(this._cbChopperStation);
			this._grpChopper.Controls.Add(lblChopDelayUnits);
			this._grpChopper.Controls.Add(lblChopDurationUnits);
			this._grpChopper.Controls.Add(this._numChopperDuration);
			this._grpChopper.Controls.Add(this._numChopperDelay);
			this._grpChopper.Controls.Add(this._chkChopLearn);
			this._grpChopper.Controls.Add(this._chkChopRun);
			this._grpChopper.Location = new System.Drawing.Point(230, 2);
			this._grpChopper.Margin = new System.Windows.Forms.Padding(2);
			this._grpChopper.Name = "_grpChopper";
			this._grpChopper.Padding = new System.Windows.Forms.Padding(2);
			this._grpChopper.Size = new System.Drawing.Size(215, 156);
			this._grpChopper.TabIndex = 57;
			this._grpChopper.TabStop = false;
			this._grpChopper.Text = "Chopper Output";
			// 
			// _grpAux
			// 
			this._grpAux.Controls.Add(this._lblAuxMode);
			this._grpAux.Controls.Add(this._lblAuxDelay);
			this._grpAux.Controls.Add(this._lblAuxRelay);
			this._grpAux.Controls.Add(this._cbAuxRelay);
			this._grpAux.Controls.Add(this._lblAuxState);
			this._grpAux.Controls.Add(this._cbAuxState);
			this._grpAux.Controls.Add(this._lblAuxDuration);
			this._grpAux.Controls.Add(this._numAuxDuration);
			this._grpAux.Controls.Add(this._cbAuxMode);
			this._grpAux.Controls.Add(this._numAuxDelay);
			this._grpAux.Controls.Add(lblAuxDelayUnits);
			this._grpAux.Controls.Add(lblAuxDurationUnits);
			this._grpAux.Location = new System.Drawing.Point(230, 164);
			this._grpAux.Margin = new System.Windows.Forms.Padding(2);
			this._grpAux.Name = "_grpAux";
			this._grpAux.Padding = new System.Windows.Forms.Padding(2);
			this._grpAux.Size = new System.Drawing.Size(215, 155);
			this._grpAux.TabIndex = 58;
			this._grpAux.TabStop = false;
			this._grpAux.Text = "Aux Output";
			// 
			// MachineInterfaceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._grpAux);
			this.Controls.Add(this._grpChopper);
			this.Controls.Add(this._grpLearnRelay);
			this.Controls.Add(this._grpSDRelay);
			this.Controls.Add(this._grpOKRelay);
			this.Font = new System.Drawing.Font("Trebuchet MS", 10F);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "MachineInterfaceControl";
			this.Size = new System.Drawing.Size(454, 345);
			((System.ComponentModel.ISupportInitialize)(this._numOKDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numOKDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numChopperDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numChopperDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numAuxDuration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numAuxDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numSDTimer)).EndInit();
			this._grpOKRelay.ResumeLayout(false);
			this._grpOKRelay.PerformLayout();
			this._grpSDRelay.ResumeLayout(false);
			this._grpSDRelay.PerformLayout();
			this._grpLearnRelay.ResumeLayout(false);
			this._grpLearnRelay.PerformLayout();
			this._grpChopper.ResumeLayout(false);
			this._grpChopper.PerformLayout();
			this._grpAux.ResumeLayout(false);
			this._grpAux.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
