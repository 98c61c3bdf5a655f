/*
 * Provides an abstract editor for one user's rights: a username box, a masked password box,
 * thirteen check boxes in a Functionality group and one check box in a Visibility group.
 * InitializeComponent builds the layout and wires each control's change event to an abstract
 * handler, so the subclass decides what a change means. Callers lock or unlock editing with Set
 * for one privilege or SetAll for the whole panel. Translate replaces the designer texts with
 * localized ones. Set and SetAll change only Enabled or ReadOnly and never the checked state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Talrenix.Utilities;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Controls {
	/// <summary>
	/// Abstract editor for one user's rights. Subclasses supply every handler below, and callers
	/// limit what may be edited through Set and SetAll.
	/// </summary>
	public abstract class BaseUserPrivileges : System.Windows.Forms.UserControl, ITranslatable {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// These are protected so subclass handlers can read and set the boxes directly. All but
		/// chkLearnShow sit in grpFunctions. Their order on screen follows Location, not this
		/// declaration order: chkInterface sits at y 318, below chkATCBatchLog at 272 and
		/// chkGrossChgLimit at 249.
		/// </summary>
		protected System.Windows.Forms.CheckBox chkLearn;
		protected System.Windows.Forms.CheckBox chkConfig;
		protected System.Windows.Forms.CheckBox chkRealtime;
		protected System.Windows.Forms.Label lblUsername;
		protected System.Windows.Forms.TextBox txtUsername;
		protected System.Windows.Forms.TextBox txtPassword;
		protected System.Windows.Forms.Label lblPassword;
		protected System.Windows.Forms.CheckBox chkCounters;
		protected System.Windows.Forms.CheckBox chkProfiler;
		protected System.Windows.Forms.CheckBox chkResetDefaults;
		protected System.Windows.Forms.CheckBox chkMovePopups;
		protected System.Windows.Forms.CheckBox chkAutogen;
		protected System.Windows.Forms.CheckBox chkConnection;
		protected System.Windows.Forms.CheckBox chkProgramOptions;
		protected System.Windows.Forms.CheckBox chkInterface;
		protected System.Windows.Forms.CheckBox chkGrossChgLimit;
		protected System.Windows.Forms.CheckBox chkATCBatchLog;
		/// <summary>
		/// This box sits in grpShowHide at the same in-group position (6, 19) as chkLearn in
		/// grpFunctions, so the two line up across the groups.
		/// </summary>
		protected System.Windows.Forms.CheckBox chkLearnShow;
		/// <summary>
		/// The group boxes are private, so only this class sets their titles, which Translate does.
		/// </summary>
		private System.Windows.Forms.GroupBox grpFunctions;
		private System.Windows.Forms.GroupBox grpShowHide;
	
		/// <summary>
		/// Handlers are wired in InitializeComponent. Check boxes use CheckStateChanged, except
		/// chkLearnShow, which uses CheckedChanged. The text boxes use Validated, so a name or
		/// password is reported only after focus leaves the box.
		/// </summary>
		protected abstract void OnCheckLearn(object sender, System.EventArgs e);
		protected abstract void OnCheckConfiguration(object sender, System.EventArgs e);
		protected abstract void OnCheckRealtime(object sender, System.EventArgs e);
		protected abstract void OnUsernameChanged(object sender, System.EventArgs e);
		protected abstract void OnPasswordChanged(object sender, System.EventArgs e);
		protected abstract void OnCheckClearCounters(object sender, System.EventArgs e);
		protected abstract void OnCheckProfiler(object sender, System.EventArgs e);
		protected abstract void OnCheckResetDefaults(object sender, System.EventArgs e);
		protected abstract void OnCanMovePopups(object sender, System.EventArgs e);
		protected abstract void OnAutogen(object sender, System.EventArgs e);
		protected abstract void OnChangeConnection(object sender, System.EventArgs e);
		protected abstract void OnProgramOptions(object sender, System.EventArgs e);
		protected abstract void OnInterface(object sender, System.EventArgs e);
		protected abstract void OnGrossLimits(object sender, System.EventArgs e);
		protected abstract void OnATCBatchLog(object sender, System.EventArgs e);
		protected abstract void OnShowLearnBtn(object sender, System.EventArgs e);

		/// <summary>
		/// InitializeComponent must run before Set, SetAll or Translate. It creates every control
		/// those methods touch and attaches the abstract handlers that subclasses override.
		/// </summary>
		protected BaseUserPrivileges() {
            
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Enables or disables the one control tied to a privilege. Privileges not listed leave
		/// every control unchanged.
		/// </summary>
		public void Set(CfmUser.Privilege pc, bool enabled) {
			// Disabling a box only stops the user from toggling it. Its Checked value is kept, and
			// setting Checked in code still raises the wired handler.
			switch(pc) {
				case CfmUser.Privilege.Learn:
					chkLearn.Enabled = enabled;
					break;
				case CfmUser.Privilege.Configuration:
					chkConfig.Enabled = enabled;
					break;
				case CfmUser.Privilege.Counters:
					chkCounters.Enabled = enabled;
					break;
				case CfmUser.Privilege.Realtime:
					chkRealtime.Enabled = enabled;
					break;
				case CfmUser.Privilege.Profiler:
					chkProfiler.Enabled = enabled;
					break;
				case CfmUser.Privilege.ResetDefaults:
					chkResetDefaults.Enabled = enabled;
					break;
				case CfmUser.Privilege.MovePopups:
					chkMovePopups.Enabled = enabled;
					break;
				case CfmUser.Privilege.Autogen:
					chkAutogen.Enabled = enabled;
					break;
				case CfmUser.Privilege.Connection:
					chkConnection.Enabled = enabled;
					break;
				case CfmUser.Privilege.ProgramOptions:
					chkProgramOptions.Enabled = enabled;
					break;
				case CfmUser.Privilege.Interface:
					chkInterface.Enabled = enabled;
					break;
				// Gross change limit stays enabled while chkConfig is enabled, so disabling it
				// takes effect only if Configuration was disabled first. Call Set for
				// Configuration before SPCGrossAdj.
				case CfmUser.Privilege.SPCGrossAdj:
					// Example: Set(Configuration, false) followed by Set(SPCGrossAdj, false) gives
					// false || false and disables the box. In the reverse order it gives false ||
					// true, so the box stays enabled, and the later Configuration call does not
					// revisit it.
					chkGrossChgLimit.Enabled = enabled || chkConfig.Enabled;
					break;
				case CfmUser.Privilege.ATCBatchLog:
					chkATCBatchLog.Enabled = enabled;
					break;
				case CfmUser.Privilege.ShowLearnBtn:
					chkLearnShow.Enabled = enabled;
					break;
				// These toggle Enabled, while SetAll toggles ReadOnly. The two are independent, so
				// a box disabled here stays disabled after SetAll(true).
				case CfmUser.Privilege.Username:
					txtUsername.Enabled = enabled;
					break;
				case CfmUser.Privilege.Password:
					txtPassword.Enabled = enabled;
					break;
			}
		}

		/// <summary>
		/// Sets every control to one state and ignores the tie between Configuration and gross
		/// change limit. The text boxes become read-only rather than disabled, so their text can
		/// still be selected.
		/// </summary>
		public void SetAll(bool enabled) {
			txtUsername.ReadOnly = !enabled;
			txtPassword.ReadOnly = !enabled;
			chkLearn.Enabled = enabled;
			chkConfig.Enabled = enabled;
			chkCounters.Enabled = enabled;
			chkRealtime.Enabled = enabled;
			chkProfiler.Enabled = enabled;
			chkResetDefaults.Enabled = enabled;
			chkMovePopups.Enabled = enabled;
			chkAutogen.Enabled = enabled;
			chkConnection.Enabled = enabled;
			chkProgramOptions.Enabled = enabled;
			chkInterface.Enabled = enabled;
			// The box is set directly here. A later Set(SPCGrossAdj, true) then gives true ||
			// false and re-enables this box alone, while chkConfig stays disabled.
			chkGrossChgLimit.Enabled = enabled;
			chkATCBatchLog.Enabled = enabled;
			chkLearnShow.Enabled = enabled;
		}
		
		/// <summary>
		/// Every text is looked up in the given culture. chkInterface is not set here and
		/// keeps its designer text.
		/// </summary>
		public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture) {
			lblPassword.Text		= resources.GetString("UM_Password", culture);
			lblUsername.Text		= resources.GetString("UM_Username", culture);

			grpFunctions.Text		= resources.GetString("UM_Functionality", culture);
			grpShowHide.Text		= resources.GetString("UM_Visibility", culture);

			// Changing Text raises no CheckStateChanged or CheckedChanged event, so translating
			// calls none of the subclass handlers.
			chkAutogen.Text			= resources.GetString("UM_Autogen", culture);
			chkConfig.Text			= resources.GetString("UM_Configuration", culture);
			chkConnection.Text		= resources.GetString("UM_Connection", culture);
			chkCounters.Text		= resources.GetString("UM_ClearCounters", culture);
			chkLearn.Text			= resources.GetString("IO_InputTypeLearn", culture);
			chkMovePopups.Text		= resources.GetString("UM_MovePopups", culture);
			chkProfiler.Text		= resources.GetString("PF_Profiler", culture);
			chkProgramOptions.Text	= resources.GetString("UM_ProgramOptions", culture);
			chkRealtime.Text		= resources.GetString("UM_Realtime", culture);
			chkResetDefaults.Text	= resources.GetString("UM_ResetDefaults", culture);
			chkGrossChgLimit.Text	= resources.GetString("UM_GrossChgLimit", culture);
			chkATCBatchLog.Text		= resources.GetString("UM_ATCBatchLog", culture);
			chkLearnShow.Text		= resources.GetString("UM_ShowLearnBtn", culture);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			// Disposing a control also disposes the children in its Controls collection. The group
			// boxes, their check boxes, the labels and the text boxes are therefore released here.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkLearn = new System.Windows.Forms.CheckBox();
			this.chkConfig = new System.Windows.Forms.CheckBox();
			this.chkRealtime = new System.Windows.Forms.CheckBox();
			this.lblUsername = new System.Windows.Forms.Label();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.chkCounters = new System.Windows.Forms.CheckBox();
			this.chkProfiler = new System.Windows.Forms.CheckBox();
			this.chkResetDefaults = new System.Windows.Forms.CheckBox();
			this.chkMovePopups = new System.Windows.Forms.CheckBox();
			this.chkAutogen = new System.Windows.Forms.CheckBox();
			this.chkConnection = new System.Windows.Forms.CheckBox();
			this.chkProgramOptions = new System.Windows.Forms.CheckBox();
			this.chkInterface = new System.Windows.Forms.CheckBox();
			this.chkGrossChgLimit = new System.Windows.Forms.CheckBox();
			this.chkATCBatchLog = new System.Windows.Forms.CheckBox();
			this.chkLearnShow = new System.Windows.Forms.CheckBox();
			this.grpFunctions = new System.Windows.Forms.GroupBox();
			this.grpShowHide = new System.Windows.Forms.GroupBox();
			this.grpFunctions.SuspendLayout();
			this.grpShowHide.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkLearn
			// 
			this.chkLearn.Location = new System.Drawing.Point( 6, 19 );
			this.chkLearn.Name = "chkLearn";
			this.chkLearn.Size = new System.Drawing.Size( 232, 17 );
			this.chkLearn.TabIndex = 4;
			this.chkLearn.Text = "Learn";
			this.chkLearn.CheckStateChanged += new System.EventHandler( this.OnCheckLearn );
			// 
			// chkConfig
			// 
			this.chkConfig.Location = new System.Drawing.Point( 6, 42 );
			this.chkConfig.Name = "chkConfig";
			this.chkConfig.Size = new System.Drawing.Size( 232, 17 );
			this.chkConfig.TabIndex = 5;
			this.chkConfig.Text = "Configuration";
			this.chkConfig.CheckStateChanged += new System.EventHandler( OnCheckConfiguration );
			// 
			// chkRealtime
			// 
			this.chkRealtime.Location = new System.Drawing.Point( 6, 65 );
			this.chkRealtime.Name = "chkRealtime";
			this.chkRealtime.Size = new System.Drawing.Size( 232, 17 );
			this.chkRealtime.TabIndex = 6;
			this.chkRealtime.Text = "Realtime";
			this.chkRealtime.CheckStateChanged += new System.EventHandler( OnCheckRealtime );
			// 
			// lblUsername
			// 
			this.lblUsername.AutoSize = true;
			this.lblUsername.Location = new System.Drawing.Point(3, 3);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(55, 13);
			this.lblUsername.TabIndex = 0;
			this.lblUsername.Text = "Username";
			// 
			// txtUsername
			// 
			this.txtUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.txtUsername.Location = new System.Drawing.Point(82, 0);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(452, 20);
			this.txtUsername.TabIndex = 1;
			this.txtUsername.Validated += new System.EventHandler( OnUsernameChanged );
			// 
			// txtPassword
			// 
			this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.txtPassword.Location = new System.Drawing.Point(82, 27);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(452, 20);
			this.txtPassword.TabIndex = 3;
			this.txtPassword.Validated += new System.EventHandler( OnPasswordChanged );
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(3, 30);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(53, 13);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Password";
			// 
			// chkCounters
			// 
			this.chkCounters.Location = new System.Drawing.Point( 6, 88 );
			this.chkCounters.Name = "chkCounters";
			this.chkCounters.Size = new System.Drawing.Size( 232, 17 );
			this.chkCounters.TabIndex = 7;
			this.chkCounters.Text = "Clear Counters";
			this.chkCounters.CheckStateChanged += new System.EventHandler( OnCheckClearCounters );
			// 
			// chkProfiler
			// 
			this.chkProfiler.Location = new System.Drawing.Point(6, 111);
			this.chkProfiler.Name = "chkProfiler";
			this.chkProfiler.Size = new System.Drawing.Size( 232, 17 );
			this.chkProfiler.TabIndex = 8;
			this.chkProfiler.Text = "Profiler";
			this.chkProfiler.CheckStateChanged += new System.EventHandler( OnCheckProfiler );
			// 
			// chkResetDefaults
			// 
			this.chkResetDefaults.Location = new System.Drawing.Point(6, 134);
			this.chkResetDefaults.Name = "chkResetDefaults";
			this.chkResetDefaults.Size = new System.Drawing.Size( 232, 17 );
			this.chkResetDefaults.TabIndex = 9;
			this.chkResetDefaults.Text = "Reset Defaults";
			this.chkResetDefaults.CheckStateChanged += new System.EventHandler( OnCheckResetDefaults );
			// 
			// chkMovePopups
			// 
			this.chkMovePopups.Location = new System.Drawing.Point(6, 180);
			this.chkMovePopups.Name = "chkMovePopups";
			this.chkMovePopups.Size = new System.Drawing.Size( 232, 17 );
			this.chkMovePopups.TabIndex = 11;
			this.chkMovePopups.Text = "Can Move Popups";
			this.chkMovePopups.CheckStateChanged += new System.EventHandler( OnCanMovePopups );
			// 
			// chkAutogen
			// 
			this.chkAutogen.Location = new System.Drawing.Point(6, 203);
			this.chkAutogen.Name = "chkAutogen";
			this.chkAutogen.Size = new System.Drawing.Size( 232, 17 );
			this.chkAutogen.TabIndex = 12;
			this.chkAutogen.Text = "Can Access Autogen";
			this.chkAutogen.CheckStateChanged += new System.EventHandler( OnAutogen );
			// 
			// chkConnection
			// 
			this.chkConnection.Location = new System.Drawing.Point(6, 157);
			this.chkConnection.Name = "chkConnection";
			this.chkConnection.Size = new System.Drawing.Size( 232, 17 );
			this.chkConnection.TabIndex = 10;
			this.chkConnection.Text = "Change Connection";
			this.chkConnection.CheckStateChanged += new System.EventHandler( OnChangeConnection );
			// 
			// chkProgramOptions
			// 
			this.chkProgramOptions.Location = new System.Drawing.Point(6, 226);
			this.chkProgramOptions.Name = "chkProgramOptions";
			this.chkProgramOptions.Size = new System.Drawing.Size( 232, 17 );
			this.chkProgramOptions.TabIndex = 13;
			this.chkProgramOptions.Text = "Can Access Program Options";
			this.chkProgramOptions.CheckStateChanged += new System.EventHandler( OnProgramOptions );
			// 
			// chkInterface
			// 
			this.chkInterface.Location = new System.Drawing.Point(6, 318);
			this.chkInterface.Name = "chkInterface";
			this.chkInterface.Size = new System.Drawing.Size( 232, 17 );
			this.chkInterface.TabIndex = 14;
			this.chkInterface.Text = "Change Profile Interface";
			this.chkInterface.CheckStateChanged += new System.EventHandler( OnInterface );
			// 
			// chkGrossChgLimit
			// 
			this.chkGrossChgLimit.Location = new System.Drawing.Point(6, 249);
			this.chkGrossChgLimit.Name = "chkGrossChgLimit";
			this.chkGrossChgLimit.Size = new System.Drawing.Size( 232, 17 );
			this.chkGrossChgLimit.TabIndex = 15;
			this.chkGrossChgLimit.Text = "Gross Change Limit";
			this.chkGrossChgLimit.CheckStateChanged += new System.EventHandler( OnGrossLimits );
			// 
			// chkATCBatchLog
			// 
			this.chkATCBatchLog.Location = new System.Drawing.Point(6, 272);
			this.chkATCBatchLog.Name = "chkATCBatchLog";
			this.chkATCBatchLog.Size = new System.Drawing.Size( 232, 17 );
			this.chkATCBatchLog.TabIndex = 16;
			this.chkATCBatchLog.Text = "ATC Batch Logging";
			this.chkATCBatchLog.CheckStateChanged += new System.EventHandler( OnATCBatchLog );
			// 
			// chkLearnShow
			// 
			this.chkLearnShow.Location = new System.Drawing.Point(6, 19);
			this.chkLearnShow.Name = "chkLearnShow";
			this.chkLearnShow.Size = new System.Drawing.Size( 247, 15 );
			this.chkLearnShow.TabIndex = 17;
			this.chkLearnShow.Text = "Show Learn Button";
			this.chkLearnShow.CheckedChanged += new System.EventHandler( this.OnShowLearnBtn );
			// 
			// grpFunctions
			// 
			this.grpFunctions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left)));
			this.grpFunctions.Controls.Add(this.chkLearn);
			this.grpFunctions.Controls.Add(this.chkATCBatchLog);
			this.grpFunctions.Controls.Add(this.chkGrossChgLimit);
			this.grpFunctions.Controls.Add(this.chkInterface);
			this.grpFunctions.Controls.Add(this.chkProgramOptions);
			this.grpFunctions.Controls.Add(this.chkAutogen);
			this.grpFunctions.Controls.Add(this.chkMovePopups);
			this.grpFunctions.Controls.Add(this.chkConfig);
			this.grpFunctions.Controls.Add(this.chkConnection);
			this.grpFunctions.Controls.Add(this.chkRealtime);
			this.grpFunctions.Controls.Add(this.chkResetDefaults);
			this.grpFunctions.Controls.Add(this.chkCounters);
			this.grpFunctions.Controls.Add(this.chkProfiler);
			this.grpFunctions.Location = new System.Drawing.Point(6, 68);
			this.grpFunctions.Name = "grpFunctions";
			this.grpFunctions.Size = new System.Drawing.Size(260, 350);
			this.grpFunctions.TabIndex = 18;
			this.grpFunctions.TabStop = false;
			this.grpFunctions.Text = "Functionality";
			// 
			// grpShowHide
			// 
			this.grpShowHide.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.grpShowHide.Controls.Add(this.chkLearnShow);
			this.grpShowHide.Location = new System.Drawing.Point(272, 70);
			this.grpShowHide.Name = "grpShowHide";
			this.grpShowHide.Size = new System.Drawing.Size(259, 348);
			this.grpShowHide.TabIndex = 19;
			this.grpShowHide.TabStop = false;
			this.grpShowHide.Text = "Visibility";
			// 
			// BaseUserPrivileges
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.grpShowHide);
			this.Controls.Add(this.grpFunctions);
			this.Controls.Add(this.lblUsername);
			this.Controls.Add(this.txtUsername);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtPassword);
			this.Name = "BaseUserPrivileges";
			this.Size = new System.Drawing.Size(537, 421);
			this.grpFunctions.ResumeLayout(false);
			this.grpShowHide.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
