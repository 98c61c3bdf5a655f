/*
 * Collects one user's name, password and privileges in a modal dialog. A UserPrivileges control,
 * created in the constructor, edits a clone of the user. OnOK checks the clone's name and
 * password, calls Commit to copy the clone into the original, and then sets DialogResult to OK. To
 * edit an existing user, callers call SetUser before ShowDialog, and they read CfmUser after OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Talrenix.Utilities;
using Talrenix.Cfm.Library;


namespace ForceView
{
    /// <summary>
    /// Modal dialog for one user. It closes with OK only when both the name and the password are
    /// non-empty.
    /// </summary>
    public class UserEditForm : Form, ITranslatable
    {
        #region UserEditForm

        /// <summary>
        /// InitializeComponent must run first, because it creates _paneluser, which becomes the
        /// parent of the privileges control.
        /// </summary>
        public UserEditForm()
        {
            InitializeComponent();

            // The privileges control is created here rather than by the designer, and it fills the
            // panel.
            _up = new UserPrivileges();
            _up.Dock = DockStyle.Fill;
            _up.Parent = _paneluser;

            // Runs last because Translate forwards to _up, which must exist by then.
            Translate(Program.RM, ResourceManager.CultureInfo);
        }

        public CfmUser CfmUser
        {
            // Returns the original held by _up, not the clone, so it shows the edits only after
            // OnOK has called Commit. Without a SetUser call this is the empty user that
            // UserPrivileges creates for itself.
            get { return _up.CfmUser; }
        }

        public void SetUser(CfmUser user)
        {
            // Replaces both the original and the clone inside _up, so edits made before this call
            // are dropped.
            _up.SetUser(user);
        }

        public void Set(CfmUser.Privilege priviledge, bool enabled)
        {
            _up.Set(priviledge, enabled);
        }

        public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture)
        {
            _up.Translate(resources, culture);
            _btnCancel.Text = resources.GetString("CP_Cancel");
            _btnOK.Text = resources.GetString("PO_Apply");
            _group.Text = resources.GetString("UM_UserDetails");
        }

        #region Callbacks

        private void OnOK(object sender, EventArgs e)
        {
            // The checks read the edits, which Commit copies into the original only once both
            // pass, so a dialog cancelled after a failed check leaves the original unchanged.
            if ( string.IsNullOrEmpty(_up.EditedUser.Username) )
            {
                CfmMessages.UsernameEmpty();
            }
            else if ( string.IsNullOrEmpty(_up.EditedUser.Password) )
            {
                CfmMessages.PasswordEmpty();
            }
            else
            {
                _up.Commit();
                // The OK button has no designer DialogResult. A failed check leaves the dialog
                // open.
                DialogResult = DialogResult.OK;
            }
        }

        #endregion

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) ) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._paneluser = new System.Windows.Forms.Panel();
            this._group = new System.Windows.Forms.GroupBox();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnOK = new System.Windows.Forms.Button();
            this._group.SuspendLayout();
            this.SuspendLayout();
            // 
            // _paneluser
            // 
            this._paneluser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._paneluser.Location = new System.Drawing.Point(7, 26);
            this._paneluser.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._paneluser.Name = "_paneluser";
            this._paneluser.Size = new System.Drawing.Size(628, 380);
            this._paneluser.TabIndex = 0;
            // 
            // _group
            // 
            this._group.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._group.Controls.Add(this._paneluser);
            this._group.Location = new System.Drawing.Point(12, 13);
            this._group.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._group.Name = "_group";
            this._group.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._group.Size = new System.Drawing.Size(642, 415);
            this._group.TabIndex = 0;
            this._group.TabStop = false;
            this._group.Text = "User Details";
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Image = global::ForceView.Properties.Resources.cross;
            this._btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnCancel.Location = new System.Drawing.Point(567, 436);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(87, 29);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.Image = global::ForceView.Properties.Resources.tick;
            this._btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnOK.Location = new System.Drawing.Point(474, 436);
            this._btnOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(87, 29);
            this._btnOK.TabIndex = 1;
            this._btnOK.Text = "OK";
            this._btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this.OnOK);
            // 
            // UserEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(666, 478);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._group);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UserEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._group.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Fields

        /// <summary>
        /// Every public member and the OK check go through this control.
        /// </summary>
        UserPrivileges _up;

        #endregion

        #region Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel _paneluser;
        private System.Windows.Forms.GroupBox _group;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnOK;

        #endregion
    }
}
