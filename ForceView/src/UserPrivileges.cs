/*
 * Edits a CfmUser's privileges through checkboxes and text boxes inherited from
 * BaseUserPrivileges. SetUser keeps the given user as the original and a clone as the working
 * copy. Each change callback writes one control's value into the clone, and Commit copies the
 * clone back into the original. Until Commit runs the original is untouched, so a caller can
 * discard edits by calling SetUser again.
 */
using System.Windows.Forms;
using System.Reflection;

using Talrenix.Utilities;
using Talrenix.Cfm.Library;


namespace ForceView
{
    public class UserPrivileges : Talrenix.Cfm.Controls.BaseUserPrivileges
    {
        /// <summary>
        /// Shown in the password box instead of the real password, so OnPasswordChanged can tell an
        /// untouched box from a typed one.
        /// </summary>
        const string PasswordHide = "cows are cool";
        CfmUser     _original;
        CfmUser     _user;

        #region UserPrivileges

        /// <summary>
        /// Every private field whose value is a CheckBox gets AutoSize. A blank user is then loaded
        /// so that _user and _original hold a value once construction ends.
        /// </summary>
        public UserPrivileges()
        {
            // AutoSize CheckBoxes so they fit one of our custom font sizes.
            foreach ( FieldInfo field in ReflectionCache.GetPrivateInstanceFields(typeof(UserPrivileges)) )
            {
                CheckBox check = field.GetValue(this) as CheckBox;
                if ( check != null ) check.AutoSize = true;
            }

            CfmUser u = new CfmUser();
            u.Username = "";
            u.Password = "";

            SetUser(u);

            chkInterface.Visible = ForceViewRegistry.Interface;
        }

        public void SetUser(CfmUser u)
        {
            // The clone is assigned before the controls are filled, so any change callback fired
            // while filling writes into the new clone rather than a previous one.
            _user = u.Clone() as CfmUser;
            _original = u;

            txtUsername.Text      = u.Username;
            txtPassword.Text      = PasswordHide;
            chkConfig.Checked     = u.Configuration;
            chkCounters.Checked   = u.Counters;
            chkLearn.Checked      = u.Learn;
            chkProfiler.Checked   = u.Profiler;
            chkRealtime.Checked   = u.Realtime;
            chkResetDefaults.Checked = u.ResetDefaults;
            chkMovePopups.Checked = u.MovePopups;
            chkAutogen.Checked    = u.Autogen;
            chkConnection.Checked = u.Connection;
            chkProgramOptions.Checked = u.ProgramOptions;
            chkInterface.Checked       = u.Interface;
            // Shown checked when either flag is set. For a user with Configuration true and
            // SPCGrossAdj false the box is checked, and if OnGrossLimits fires, the clone's
            // SPCGrossAdj becomes true.
            chkGrossChgLimit.Checked   = u.SPCGrossAdj || u.Configuration;
            chkATCBatchLog.Checked     = u.ATCBatchLog;
            chkLearnShow.Checked       = u.ShowLearnBtn;
        }

        /// <summary>
        /// Returns the original user, which reflects edits only after Commit.
        /// </summary>
        public CfmUser CfmUser
        {
            get { return _original; }
        }

        /// <summary>
        /// The clone that holds the edits until Commit.
        /// </summary>
        public CfmUser EditedUser
        {
            get { return _user; }
        }

        /// <summary>
        /// Copies the working clone into the original; SetUser must have run first, which the
        /// constructor ensures.
        /// </summary>
        public void Commit()
        {
            _original.CopyFrom(_user);
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Each callback copies one control's current state into the clone only.
        /// </summary>
        protected override void OnCheckConfiguration(object sender, System.EventArgs e)
        {
            _user.Configuration = chkConfig.Checked;
        }

        protected override void OnCheckLearn(object sender, System.EventArgs e)
        {
            _user.Learn = chkLearn.Checked;
        }

        protected override void OnCheckRealtime(object sender, System.EventArgs e)
        {
            _user.Realtime = chkRealtime.Checked;
        }

        protected override void OnCheckClearCounters(object sender, System.EventArgs e)
        {
            _user.Counters = chkCounters.Checked;
        }

        protected override void OnCheckProfiler(object sender, System.EventArgs e)
        {
            _user.Profiler = chkProfiler.Checked;
        }

        protected override void OnCheckResetDefaults(object sender, System.EventArgs e)
        {
            _user.ResetDefaults = chkResetDefaults.Checked;
        }

        protected override void OnCanMovePopups(object sender, System.EventArgs e)
        {
            _user.MovePopups = chkMovePopups.Checked;
        }

        protected override void OnAutogen(object sender, System.EventArgs e)
        {
            _user.Autogen = chkAutogen.Checked;
        }

        protected override void OnChangeConnection(object sender, System.EventArgs e)
        {
            _user.Connection = chkConnection.Checked;
        }

        protected override void OnProgramOptions(object sender, System.EventArgs e)
        {
            _user.ProgramOptions = chkProgramOptions.Checked;
        }

        protected override void OnInterface(object sender, System.EventArgs e)
        {
            _user.Interface = chkInterface.Checked;
        }

        /// <summary>
        /// Text equal to PasswordHide is ignored, so the clone keeps its password unless the user
        /// types something else; clearing the box sets an empty password.
        /// </summary>
        protected override void OnPasswordChanged(object sender, System.EventArgs e)
        {
            if (txtPassword.Text != PasswordHide)
                _user.Password = txtPassword.Text;
        }

        protected override void OnUsernameChanged(object sender, System.EventArgs e)
        {
            _user.Username = txtUsername.Text;
        }

        protected override void OnGrossLimits(object sender, System.EventArgs e)
        {
            _user.SPCGrossAdj = chkGrossChgLimit.Checked;
        }

        protected override void OnATCBatchLog(object sender, System.EventArgs e)
        {
            _user.ATCBatchLog = chkATCBatchLog.Checked;
        }

        protected override void OnShowLearnBtn(object sender, System.EventArgs e)
        {
            _user.ShowLearnBtn = chkLearnShow.Checked;
        }

        #endregion
    }
}
