/*
 * Lists every user of a CfmUserDatabase and shows the selected one in a UserPrivileges control.
 * Selecting an item loads the database's own user object into the control, which edits a clone of
 * it. Add opens a UserEditForm and queues the new user, and Remove queues removal of the displayed
 * user. Edit unlocks the control, and Apply commits the clone into the database object and queues
 * an update. No queued change is written until Dispose calls _db.Commit, and list positions double
 * as indexes into _db.Users, tracked through _oldindex.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Talrenix.Database;
using Talrenix.Utilities;
using Talrenix.Cfm.Library;
using System.Drawing.Imaging;

namespace ForceView
{
    /// <summary>
    /// Lists the users of the database and edits them through queued add, remove and update calls.
    /// The queue is committed on disposal.
    /// </summary>
    public class UserManager : Form, ITranslatable
    {
        #region UserManager

        public UserManager(CfmUserDatabase db)
        {
            InitializeComponent();

            // We track privileges
            _usercontrol.Dock = DockStyle.Fill;
            // _usercontrol comes from its field initializer, which runs before this body, while
            // _paneluser exists only after InitializeComponent, so the parenting must follow that
            // call.
            _usercontrol.Parent = _paneluser;
            // Kept read-only outside edit mode, matching SetEditMode(false).
            _usercontrol.SetAll(false);

            // And we track database changes
            _db = db;
            // List items are added in the same order as _db.Users. OnSelectedIndexChanged uses a
            // list index as an index into _db.Users, so the two must stay aligned.
            foreach ( CfmUser u in _db.Users )
            {
                AddListViewItem(u.Username);
            }

            // Initially select the top user (admin)
            if ( _listview.Items.Count > 0 )
            {
                // Selecting raises SelectedIndexChanged, which loads this user into the control.
                _listview.Items[0].Selected = true;
            }

            Translate(Program.RM, ResourceManager.CultureInfo);
        }

        #region Callbacks

        /// <summary>
        /// With no selection the control keeps showing the last user. OnEditCancel also calls this
        /// with null arguments, to reload the database copy and drop unapplied edits.
        /// </summary>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // With MultiSelect off, moving from one item to another also raises this event while
            // nothing is selected, and the guard skips that call.
            if ( _listview.SelectedIndices.Count > 0 )
            {
                // Kept after the selection is cleared, so OnEditApply can still find the list item
                // to rename.
                _oldindex = _listview.SelectedIndices[0];
                _usercontrol.SetUser(_db.Users[_oldindex]);
            }
        }

        private void OnAddUser(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the dialog, so its user must be read inside the block,
                // as it is below.
                using ( UserEditForm form = new UserEditForm() )
                {
                    form.Text = Program.RM.GetString("UM_AddUserTitle");
                    if ( form.ShowDialog() == DialogResult.OK )
                    {
                        // The object into which the dialog's OnOK committed the edits. It started
                        // as the empty user that its control creates.
                        CfmUser user = form.CfmUser;
                        // An ArgumentException here is reported as a duplicate user. The list item
                        // is added only after the queue call succeeds.
                        _db.QueueAdd(user);
                        // The new item is not selected, so the control keeps showing the
                        // previously selected user.
                        AddListViewItem(user.Username);
                    }
                }
            }
            catch ( ArgumentException )
            {
                // Any ArgumentException from the try block is shown as a duplicate user, not only
                // one from QueueAdd.
                CfmMessages.UserAlreadyExists();
            }
        }

        private void OnRemoveUser(object sender, EventArgs e)
        {
            if ( _listview.SelectedIndices.Count > 0 )
            {
                if ( CfmMessages.SureDeleteUser() != DialogResult.Yes )
                {
                    return;
                }

                // Removes the user shown in the control. That is the database object that the
                // selection loaded.
                CfmUser user = _usercontrol.CfmUser;
                try
                {
                    // An ArgumentException from QueueRemove ends the method and leaves the list
                    // untouched. The name then picks the message: the admin one for "admin" and
                    // the default one for any other name.
                    _db.QueueRemove(user);
                }
                catch ( ArgumentException )
                {
                    if ( user.Username.Equals("admin") )
                    {
                        CfmMessages.CannotRemoveAdmin();
                    }
                    else
                    {
                        CfmMessages.CannotRemoveDefault();
                    }
                    return;
                }

                // Only the first list item with a matching name is removed.
                foreach ( ListViewItem item in _listview.Items )
                {
                    if ( item.Text == user.Username )
                    {
                        item.Remove();
                        // Returning right after Remove also avoids enumerating the collection
                        // after it has changed.
                        return;
                    }
                }
            }
        }

        private void OnEditUser(object sender, EventArgs e)
        {
            if ( _listview.SelectedIndices.Count > 0 )
            {
                // "admin" cannot be edited here. "default" can be edited, but it cannot be
                // renamed.
                if ( _usercontrol.CfmUser.Username == "admin" )
                {
                    CfmMessages.CannotEditAdmin();
                }
                else
                {
                    _usercontrol.Set(CfmUser.Privilege.Username, _usercontrol.CfmUser.Username != "default");
                    SetEditMode(true);
                }
            }
        }

        #endregion

        #region Misc methods

        /// <summary>
        /// ImageIndex 0 is the only image in _imagelist, the one keyed user_green.png.
        /// </summary>
        private void AddListViewItem(string username)
        {
            ListViewItem item = new ListViewItem(username);
            item.ImageIndex = 0;
            _listview.Items.Add(item);
        }

        #endregion

        #region ITranslate

        public void Translate(ResourceManager resources, System.Globalization.CultureInfo culture)
        {
            this.Text = resources.GetString("MDI_SecurityManager", culture);
            _btnAdd.Text = resources.GetString("UM_Add");
            _btnClose.Text = resources.GetString("UM_Close");
            _btnEdit.Text = resources.GetString("UM_Edit");
            _btnRemove.Text = resources.GetString("UM_Remove");
            _groupDetails.Text = resources.GetString("UM_UserDetails");
            _groupUsers.Text = resources.GetString("UM_Users");

            // Set the control language
            _usercontrol.Translate(resources, culture);

        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Order matters. The stored name is kept, Commit copies the edits into the database's
        /// user object, the update is queued under the stored name, and then the user is
        /// reloaded and edit mode ends.
        /// </summary>
        private void OnEditApply(object sender, EventArgs e)
        {
            // Read before Commit, which may rename the database object. For example, renaming op1
            // to op2 passes the user now named op2 to QueueUpdate with the old name op1, and the
            // list item at _oldindex becomes op2.
            string username = _usercontrol.CfmUser.Username;
            _usercontrol.Commit();
            _db.QueueUpdate(_usercontrol.CfmUser, username);
            // _oldindex is still the edited item, because edit mode disables the list and no
            // selection can change.
            _listview.Items[_oldindex].Text = _usercontrol.CfmUser.Username;
            // Reloading hands the same database object to SetUser, so the control's clone is
            // rebuilt from the committed values.
            OnEditCancel(null, null);
        }

        private void OnEditCancel(object sender, EventArgs e)
        {
            // If no item is selected, nothing is reloaded and the control keeps its current clone,
            // but edit mode still ends.
            OnSelectedIndexChanged(null, null);
            SetEditMode(false);
        }
        #endregion

        #region Edit methods

        /// <summary>
        /// While editing, the list and the other buttons are disabled. A selection change would
        /// replace the clone being edited.
        /// </summary>
        private void SetEditMode(bool value)
        {
            _btnEditCancel.Visible = value;
            _btnEditApply.Visible = value;

            _btnAdd.Enabled = !value;
            _btnClose.Enabled = !value;
            _btnEdit.Enabled = !value;
            _btnRemove.Enabled = !value;
            _listview.Enabled = !value;

            // Turns the privilege fields of the control on or off together with the buttons.
            _usercontrol.SetAll(value);
        }

        #endregion

        #region Disposal

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Queued changes are committed on every disposal, including after the Close button,
            // which returns Cancel.
            _db.Commit();
            // Disposal with disposing false also commits, since the call sits outside the
            // disposing check.
            if ( disposing && (components != null) ) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserManager));
            this._listview = new System.Windows.Forms.ListView();
            this._imagelist = new System.Windows.Forms.ImageList(this.components);
            this._paneluser = new System.Windows.Forms.Panel();
            this._btnEditApply = new System.Windows.Forms.Button();
            this._btnEditCancel = new System.Windows.Forms.Button();
            this._btnAdd = new System.Windows.Forms.Button();
            this._btnRemove = new System.Windows.Forms.Button();
            this._btnEdit = new System.Windows.Forms.Button();
            this._groupDetails = new System.Windows.Forms.GroupBox();
            this._groupUsers = new System.Windows.Forms.GroupBox();
            this._btnClose = new System.Windows.Forms.Button();
            this._paneluser.SuspendLayout();
            this._groupDetails.SuspendLayout();
            this._groupUsers.SuspendLayout();
            this.SuspendLayout();
            // 
            // _listview
            // 
            this._listview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listview.HideSelection = false;
            this._listview.LargeImageList = this._imagelist;
            this._listview.Location = new System.Drawing.Point(6, 19);
            this._listview.MultiSelect = false;
            this._listview.Name = "_listview";
            this._listview.Size = new System.Drawing.Size(130, 429);
            this._listview.TabIndex = 0;
            this._listview.UseCompatibleStateImageBehavior = false;
            this._listview.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // _imagelist
            // 
            this._imagelist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imagelist.ImageStream")));
            this._imagelist.TransparentColor = System.Drawing.Color.Transparent;
            this._imagelist.Images.SetKeyName(0, "user_green.png");
            // 
            // _paneluser
            // 
            this._paneluser.Controls.Add(this._btnEditApply);
            this._paneluser.Controls.Add(this._btnEditCancel);
            this._paneluser.Dock = System.Windows.Forms.DockStyle.Fill;
            this._paneluser.Location = new System.Drawing.Point(3, 19);
            this._paneluser.Name = "_paneluser";
            this._paneluser.Size = new System.Drawing.Size(557, 432);
            this._paneluser.TabIndex = 5;
            // 
            // _btnEditApply
            // 
            this._btnEditApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnEditApply.Image = global::ForceView.Properties.Resources.tick;
            this._btnEditApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnEditApply.Location = new System.Drawing.Point(374, 399);
            this._btnEditApply.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._btnEditApply.Name = "_btnEditApply";
            this._btnEditApply.Size = new System.Drawing.Size(87, 29);
            this._btnEditApply.TabIndex = 3;
            this._btnEditApply.Text = "Apply";
            this._btnEditApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnEditApply.UseVisualStyleBackColor = true;
            this._btnEditApply.Visible = false;
            this._btnEditApply.Click += new System.EventHandler(this.OnEditApply);
            // 
            // _btnEditCancel
            // 
            this._btnEditCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnEditCancel.Image = global::ForceView.Properties.Resources.cross;
            this._btnEditCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnEditCancel.Location = new System.Drawing.Point(467, 399);
            this._btnEditCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._btnEditCancel.Name = "_btnEditCancel";
            this._btnEditCancel.Size = new System.Drawing.Size(87, 29);
            this._btnEditCancel.TabIndex = 4;
            this._btnEditCancel.Text = "Cancel";
            this._btnEditCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnEditCancel.UseVisualStyleBackColor = true;
            this._btnEditCancel.Visible = false;
            this._btnEditCancel.Click += new System.EventHandler(this.OnEditCancel);
            // 
            // _btnAdd
            // 
            this._btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnAdd.Image = global::ForceView.Properties.Resources.user_add;
            this._btnAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnAdd.Location = new System.Drawing.Point(12, 472);
            this._btnAdd.Name = "_btnAdd";
            this._btnAdd.Size = new System.Drawing.Size(93, 28);
            this._btnAdd.TabIndex = 1;
            this._btnAdd.Text = "Add";
            this._btnAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnAdd.UseVisualStyleBackColor = true;
            this._btnAdd.Click += new System.EventHandler(this.OnAddUser);
            // 
            // _btnRemove
            // 
            this._btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnRemove.Image = global::ForceView.Properties.Resources.user_delete;
            this._btnRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnRemove.Location = new System.Drawing.Point(210, 472);
            this._btnRemove.Name = "_btnRemove";
            this._btnRemove.Size = new System.Drawing.Size(93, 28);
            this._btnRemove.TabIndex = 3;
            this._btnRemove.Text = "Remove";
            this._btnRemove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnRemove.UseVisualStyleBackColor = true;
            this._btnRemove.Click += new System.EventHandler(this.OnRemoveUser);
            // 
            // _btnEdit
            // 
            this._btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnEdit.Image = global::ForceView.Properties.Resources.user_edit;
            this._btnEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnEdit.Location = new System.Drawing.Point(111, 472);
            this._btnEdit.Name = "_btnEdit";
            this._btnEdit.Size = new System.Drawing.Size(93, 28);
            this._btnEdit.TabIndex = 2;
            this._btnEdit.Text = "Edit";
            this._btnEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnEdit.UseVisualStyleBackColor = true;
            this._btnEdit.Click += new System.EventHandler(this.OnEditUser);
            // 
            // _groupDetails
            // 
            this._groupDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupDetails.Controls.Add(this._paneluser);
            this._groupDetails.Location = new System.Drawing.Point(160, 12);
            this._groupDetails.Name = "_groupDetails";
            this._groupDetails.Size = new System.Drawing.Size(563, 454);
            this._groupDetails.TabIndex = 7;
            this._groupDetails.TabStop = false;
            this._groupDetails.Text = "User Details";
            // 
            // _groupUsers
            // 
            this._groupUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._groupUsers.Controls.Add(this._listview);
            this._groupUsers.Location = new System.Drawing.Point(12, 12);
            this._groupUsers.Name = "_groupUsers";
            this._groupUsers.Size = new System.Drawing.Size(142, 454);
            this._groupUsers.TabIndex = 8;
            this._groupUsers.TabStop = false;
            this._groupUsers.Text = "Users";
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnClose.Image = global::ForceView.Properties.Resources.tick;
            this._btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnClose.Location = new System.Drawing.Point(630, 472);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(93, 28);
            this._btnClose.TabIndex = 4;
            this._btnClose.Text = "Close";
            this._btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnClose.UseVisualStyleBackColor = true;
            // 
            // UserManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(735, 512);
            this.Controls.Add(this._groupUsers);
            this.Controls.Add(this._groupDetails);
            this.Controls.Add(this._btnEdit);
            this.Controls.Add(this._btnRemove);
            this.Controls.Add(this._btnAdd);
            this.Controls.Add(this._btnClose);
            this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "UserManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "User Manager";
            this._paneluser.ResumeLayout(false);
            this._groupDetails.ResumeLayout(false);
            this._groupUsers.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Fields

        /// <summary>
        /// Owns the user objects. The control edits clones of them, and Commit writes back into
        /// them.
        /// </summary>
        CfmUserDatabase     _db;
        UserPrivileges      _usercontrol = new UserPrivileges();
        /// <summary>
        /// Index into both _listview.Items and _db.Users of the last selected user. It is zero
        /// before any selection.
        /// </summary>
        int                 _oldindex;

        #endregion

        #region Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.ListView _listview;
        private System.Windows.Forms.Panel _paneluser;
        private System.Windows.Forms.Button _btnAdd;
        private System.Windows.Forms.ImageList _imagelist;
        private System.Windows.Forms.Button _btnRemove;
        private System.Windows.Forms.Button _btnEdit;
        private System.Windows.Forms.GroupBox _groupDetails;
        private System.Windows.Forms.GroupBox _groupUsers;
        private System.Windows.Forms.Button _btnEditApply;
        private System.Windows.Forms.Button _btnEditCancel;

        #endregion
    }
}
