namespace ForceView {
  partial class OptionsForm {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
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
      this._btnCancel = new System.Windows.Forms.Button();
      this._btnApply = new System.Windows.Forms.Button();
      this._numAutoSignOut = new System.Windows.Forms.NumericUpDown();
      this._lblAutoSignout = new System.Windows.Forms.Label();
      this._chkAutoPopup = new System.Windows.Forms.CheckBox();
      this._chkMultiChannel = new System.Windows.Forms.CheckBox();
      this._lblDefaultUnitName = new System.Windows.Forms.Label();
      this._txtDefaultUnitName = new System.Windows.Forms.TextBox();
      this._chkSinglePopup = new System.Windows.Forms.CheckBox();
      this._chkHidePopupBorder = new System.Windows.Forms.CheckBox();
      this._chkHidePopupTol = new System.Windows.Forms.CheckBox();
      this._txtPopupTop = new System.Windows.Forms.TextBox();
      this._txtPopupLeft = new System.Windows.Forms.TextBox();
      this._lblTop = new System.Windows.Forms.Label();
      this._lblLeft = new System.Windows.Forms.Label();
      this._lblWidth = new System.Windows.Forms.Label();
      this._lblHeight = new System.Windows.Forms.Label();
      this._txtPopupWidth = new System.Windows.Forms.TextBox();
      this._txtPopupHeight = new System.Windows.Forms.TextBox();
      this._grpPopup = new System.Windows.Forms.GroupBox();
      this.button3 = new System.Windows.Forms.Button();
      this.button4 = new System.Windows.Forms.Button();
      this._chkDisablePopup = new System.Windows.Forms.CheckBox();
      this._lblFolderLocation = new System.Windows.Forms.Label();
      this._btnBrowse = new System.Windows.Forms.Button();
      this._txtdir = new System.Windows.Forms.TextBox();
      this._lblGrossChgLimit = new System.Windows.Forms.Label();
      this._numGrossChgLimits = new System.Windows.Forms.NumericUpDown();
      this._lblPopupOpac = new System.Windows.Forms.Label();
      this._numOpacity = new System.Windows.Forms.NumericUpDown();
      System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this._numAutoSignOut)).BeginInit();
      this._grpPopup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._numGrossChgLimits)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._numOpacity)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(434, 17);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(14, 18);
      label1.TabIndex = 15;
      label1.Text = "s";
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(432, 373);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(16, 18);
      label2.TabIndex = 44;
      label2.Text = "%";
      // 
      // _btnCancel
      // 
      this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._btnCancel.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._btnCancel.Image = global::ForceView.Properties.Resources.cross;
      this._btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._btnCancel.Location = new System.Drawing.Point(319, 411);
      this._btnCancel.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
      this._btnCancel.Name = "_btnCancel";
      this._btnCancel.Size = new System.Drawing.Size(129, 33);
      this._btnCancel.TabIndex = 10;
      this._btnCancel.Text = "Cancel";
      this._btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._btnCancel.UseVisualStyleBackColor = true;
      // 
      // _btnApply
      // 
      this._btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._btnApply.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._btnApply.Image = global::ForceView.Properties.Resources.tick;
      this._btnApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._btnApply.Location = new System.Drawing.Point(180, 411);
      this._btnApply.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
      this._btnApply.Name = "_btnApply";
      this._btnApply.Size = new System.Drawing.Size(129, 33);
      this._btnApply.TabIndex = 9;
      this._btnApply.Text = "Apply";
      this._btnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._btnApply.UseVisualStyleBackColor = true;
      this._btnApply.Click += new System.EventHandler(this.OnApply);
      // 
      // _numAutoSignOut
      // 
      this._numAutoSignOut.Location = new System.Drawing.Point(354, 15);
      this._numAutoSignOut.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
      this._numAutoSignOut.Minimum = new decimal(new int[] {
            60,
            0,
            0,
            0});
      this._numAutoSignOut.Name = "_numAutoSignOut";
      this._numAutoSignOut.Size = new System.Drawing.Size(74, 23);
      this._numAutoSignOut.TabIndex = 1;
      this._numAutoSignOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this._numAutoSignOut.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
      // 
      // _lblAutoSignout
      // 
      this._lblAutoSignout.AutoSize = true;
      this._lblAutoSignout.Location = new System.Drawing.Point(12, 17);
      this._lblAutoSignout.Name = "_lblAutoSignout";
      this._lblAutoSignout.Size = new System.Drawing.Size(139, 18);
      this._lblAutoSignout.TabIndex = 0;
      this._lblAutoSignout.Text = "Auto-Sign Out Interval";
      // 
      // _chkAutoPopup
      // 
      this._chkAutoPopup.AutoSize = true;
      this._chkAutoPopup.Location = new System.Drawing.Point(12, 257);
      this._chkAutoPopup.Name = "_chkAutoPopup";
      this._chkAutoPopup.Size = new System.Drawing.Size(159, 22);
      this._chkAutoPopup.TabIndex = 6;
      this._chkAutoPopup.Text = "Startup In Popup Mode";
      this._chkAutoPopup.UseVisualStyleBackColor = true;
      // 
      // _chkMultiChannel
      // 
      this._chkMultiChannel.AutoSize = true;
      this._chkMultiChannel.Location = new System.Drawing.Point(12, 127);
      this._chkMultiChannel.Name = "_chkMultiChannel";
      this._chkMultiChannel.Size = new System.Drawing.Size(142, 22);
      this._chkMultiChannel.TabIndex = 4;
      this._chkMultiChannel.Text = "Multi-Channel Mode";
      this._chkMultiChannel.UseVisualStyleBackColor = true;
      // 
      // _lblDefaultUnitName
      // 
      this._lblDefaultUnitName.AutoSize = true;
      this._lblDefaultUnitName.Location = new System.Drawing.Point(12, 47);
      this._lblDefaultUnitName.Name = "_lblDefaultUnitName";
      this._lblDefaultUnitName.Size = new System.Drawing.Size(115, 18);
      this._lblDefaultUnitName.TabIndex = 2;
      this._lblDefaultUnitName.Text = "Default Unit Name";
      // 
      // _txtDefaultUnitName
      // 
      this._txtDefaultUnitName.Location = new System.Drawing.Point(207, 44);
      this._txtDefaultUnitName.Name = "_txtDefaultUnitName";
      this._txtDefaultUnitName.Size = new System.Drawing.Size(241, 23);
      this._txtDefaultUnitName.TabIndex = 3;
      // 
      // _chkSinglePopup
      // 
      this._chkSinglePopup.AutoSize = true;
      this._chkSinglePopup.Location = new System.Drawing.Point(12, 285);
      this._chkSinglePopup.Name = "_chkSinglePopup";
      this._chkSinglePopup.Size = new System.Drawing.Size(151, 22);
      this._chkSinglePopup.TabIndex = 7;
      this._chkSinglePopup.Text = "Single Popup Window";
      this._chkSinglePopup.UseVisualStyleBackColor = true;
      // 
      // _chkHidePopupBorder
      // 
      this._chkHidePopupBorder.AutoSize = true;
      this._chkHidePopupBorder.Location = new System.Drawing.Point(12, 201);
      this._chkHidePopupBorder.Name = "_chkHidePopupBorder";
      this._chkHidePopupBorder.Size = new System.Drawing.Size(135, 22);
      this._chkHidePopupBorder.TabIndex = 5;
      this._chkHidePopupBorder.Text = "Hide Popup Border";
      this._chkHidePopupBorder.UseVisualStyleBackColor = true;
      // 
      // _chkHidePopupTol
      // 
      this._chkHidePopupTol.AutoSize = true;
      this._chkHidePopupTol.Location = new System.Drawing.Point(12, 229);
      this._chkHidePopupTol.Name = "_chkHidePopupTol";
      this._chkHidePopupTol.Size = new System.Drawing.Size(160, 22);
      this._chkHidePopupTol.TabIndex = 16;
      this._chkHidePopupTol.Text = "Hide Popup Tolerances";
      this._chkHidePopupTol.UseVisualStyleBackColor = true;
      // 
      // _txtPopupTop
      // 
      this._txtPopupTop.Location = new System.Drawing.Point(19, 50);
      this._txtPopupTop.Name = "_txtPopupTop";
      this._txtPopupTop.Size = new System.Drawing.Size(66, 23);
      this._txtPopupTop.TabIndex = 1;
      // 
      // _txtPopupLeft
      // 
      this._txtPopupLeft.Location = new System.Drawing.Point(19, 106);
      this._txtPopupLeft.Name = "_txtPopupLeft";
      this._txtPopupLeft.Size = new System.Drawing.Size(66, 23);
      this._txtPopupLeft.TabIndex = 3;
      // 
      // _lblTop
      // 
      this._lblTop.AutoSize = true;
      this._lblTop.Location = new System.Drawing.Point(16, 29);
      this._lblTop.Name = "_lblTop";
      this._lblTop.Size = new System.Drawing.Size(30, 18);
      this._lblTop.TabIndex = 0;
      this._lblTop.Text = "Top";
      // 
      // _lblLeft
      // 
      this._lblLeft.AutoSize = true;
      this._lblLeft.Location = new System.Drawing.Point(16, 85);
      this._lblLeft.Name = "_lblLeft";
      this._lblLeft.Size = new System.Drawing.Size(32, 18);
      this._lblLeft.TabIndex = 2;
      this._lblLeft.Text = "Left";
      // 
      // _lblWidth
      // 
      this._lblWidth.AutoSize = true;
      this._lblWidth.Location = new System.Drawing.Point(142, 85);
      this._lblWidth.Name = "_lblWidth";
      this._lblWidth.Size = new System.Drawing.Size(43, 18);
      this._lblWidth.TabIndex = 6;
      this._lblWidth.Text = "Width";
      // 
      // _lblHeight
      // 
      this._lblHeight.AutoSize = true;
      this._lblHeight.Location = new System.Drawing.Point(142, 29);
      this._lblHeight.Name = "_lblHeight";
      this._lblHeight.Size = new System.Drawing.Size(47, 18);
      this._lblHeight.TabIndex = 4;
      this._lblHeight.Text = "Height";
      // 
      // _txtPopupWidth
      // 
      this._txtPopupWidth.Location = new System.Drawing.Point(145, 106);
      this._txtPopupWidth.Name = "_txtPopupWidth";
      this._txtPopupWidth.Size = new System.Drawing.Size(66, 23);
      this._txtPopupWidth.TabIndex = 7;
      // 
      // _txtPopupHeight
      // 
      this._txtPopupHeight.Location = new System.Drawing.Point(145, 50);
      this._txtPopupHeight.Name = "_txtPopupHeight";
      this._txtPopupHeight.Size = new System.Drawing.Size(66, 23);
      this._txtPopupHeight.TabIndex = 5;
      // 
      // _grpPopup
      // 
      this._grpPopup.Controls.Add(this._lblWidth);
      this._grpPopup.Controls.Add(this._lblHeight);
      this._grpPopup.Controls.Add(this._txtPopupWidth);
      this._grpPopup.Controls.Add(this._txtPopupHeight);
      this._grpPopup.Controls.Add(this._lblLeft);
      this._grpPopup.Controls.Add(this._lblTop);
      this._grpPopup.Controls.Add(this._txtPopupLeft);
      this._grpPopup.Controls.Add(this._txtPopupTop);
      this._grpPopup.Controls.Add(this.button3);
      this._grpPopup.Controls.Add(this.button4);
      this._grpPopup.Location = new System.Drawing.Point(207, 201);
      this._grpPopup.Name = "_grpPopup";
      this._grpPopup.Size = new System.Drawing.Size(241, 144);
      this._grpPopup.TabIndex = 8;
      this._grpPopup.TabStop = false;
      this._grpPopup.Text = "Popup Size and Position";
      // 
      // button3
      // 
      this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button3.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.button3.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.button3.Image = global::ForceView.Properties.Resources.tick;
      this.button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button3.Location = new System.Drawing.Point(-119, 161);
      this.button3.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
      this.button3.Name = "button3";
      this.button3.Size = new System.Drawing.Size(129, 33);
      this.button3.TabIndex = 9;
      this.button3.Text = "Apply";
      this.button3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.button3.UseVisualStyleBackColor = true;
      this.button3.Click += new System.EventHandler(this.OnApply);
      // 
      // button4
      // 
      this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button4.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.button4.Image = global::ForceView.Properties.Resources.cross;
      this.button4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.button4.Location = new System.Drawing.Point(20, 161);
      this.button4.Margin = new System.Windows.Forms.Padding(5, 7, 5, 7);
      this.button4.Name = "button4";
      this.button4.Size = new System.Drawing.Size(129, 33);
      this.button4.TabIndex = 10;
      this.button4.Text = "Cancel";
      this.button4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.button4.UseVisualStyleBackColor = true;
      // 
      // _chkDisablePopup
      // 
      this._chkDisablePopup.AutoSize = true;
      this._chkDisablePopup.Location = new System.Drawing.Point(12, 313);
      this._chkDisablePopup.Name = "_chkDisablePopup";
      this._chkDisablePopup.Size = new System.Drawing.Size(108, 22);
      this._chkDisablePopup.TabIndex = 17;
      this._chkDisablePopup.Text = "Disable Popup";
      this._chkDisablePopup.UseVisualStyleBackColor = true;
      // 
      // _lblFolderLocation
      // 
      this._lblFolderLocation.AutoSize = true;
      this._lblFolderLocation.Location = new System.Drawing.Point(12, 75);
      this._lblFolderLocation.Name = "_lblFolderLocation";
      this._lblFolderLocation.Size = new System.Drawing.Size(145, 18);
      this._lblFolderLocation.TabIndex = 41;
      this._lblFolderLocation.Text = "Profile Folder Location:";
      // 
      // _btnBrowse
      // 
      this._btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._btnBrowse.Image = global::ForceView.Properties.Resources.folder;
      this._btnBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this._btnBrowse.Location = new System.Drawing.Point(332, 92);
      this._btnBrowse.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this._btnBrowse.Name = "_btnBrowse";
      this._btnBrowse.Size = new System.Drawing.Size(116, 31);
      this._btnBrowse.TabIndex = 40;
      this._btnBrowse.Text = "Browse ...";
      this._btnBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this._btnBrowse.UseVisualStyleBackColor = true;
      this._btnBrowse.Click += new System.EventHandler(this.OnBrowseFolder);
      // 
      // _txtdir
      // 
      this._txtdir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this._txtdir.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._txtdir.Location = new System.Drawing.Point(12, 97);
      this._txtdir.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this._txtdir.Name = "_txtdir";
      this._txtdir.ReadOnly = true;
      this._txtdir.Size = new System.Drawing.Size(313, 20);
      this._txtdir.TabIndex = 39;
      // 
      // _lblGrossChgLimit
      // 
      this._lblGrossChgLimit.AutoSize = true;
      this._lblGrossChgLimit.Location = new System.Drawing.Point(9, 373);
      this._lblGrossChgLimit.Name = "_lblGrossChgLimit";
      this._lblGrossChgLimit.Size = new System.Drawing.Size(153, 18);
      this._lblGrossChgLimit.TabIndex = 42;
      this._lblGrossChgLimit.Text = "User Gross Change Limit";
      // 
      // _numGrossChgLimits
      // 
      this._numGrossChgLimits.Location = new System.Drawing.Point(354, 371);
      this._numGrossChgLimits.Name = "_numGrossChgLimits";
      this._numGrossChgLimits.Size = new System.Drawing.Size(74, 23);
      this._numGrossChgLimits.TabIndex = 43;
      this._numGrossChgLimits.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this._numGrossChgLimits.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
      // 
      // _lblPopupOpac
      // 
      this._lblPopupOpac.AutoSize = true;
      this._lblPopupOpac.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._lblPopupOpac.Location = new System.Drawing.Point(12, 174);
      this._lblPopupOpac.Name = "_lblPopupOpac";
      this._lblPopupOpac.Size = new System.Drawing.Size(113, 18);
      this._lblPopupOpac.TabIndex = 46;
      this._lblPopupOpac.Text = "Popup Opacity (%)";
      // 
      // _numOpacity
      // 
      this._numOpacity.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._numOpacity.Location = new System.Drawing.Point(167, 172);
      this._numOpacity.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            0});
      this._numOpacity.Name = "_numOpacity";
      this._numOpacity.Size = new System.Drawing.Size(50, 23);
      this._numOpacity.TabIndex = 45;
      this._numOpacity.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
      // 
      // OptionsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._btnCancel;
      this.ClientSize = new System.Drawing.Size(462, 460);
      this.Controls.Add(this._lblPopupOpac);
      this.Controls.Add(this._numOpacity);
      this.Controls.Add(label2);
      this.Controls.Add(this._lblGrossChgLimit);
      this.Controls.Add(this._numGrossChgLimits);
      this.Controls.Add(this._lblFolderLocation);
      this.Controls.Add(this._btnBrowse);
      this.Controls.Add(this._txtdir);
      this.Controls.Add(this._chkDisablePopup);
      this.Controls.Add(this._chkHidePopupTol);
      this.Controls.Add(this._grpPopup);
      this.Controls.Add(this._chkHidePopupBorder);
      this.Controls.Add(this._chkSinglePopup);
      this.Controls.Add(this._txtDefaultUnitName);
      this.Controls.Add(this._lblDefaultUnitName);
      this.Controls.Add(this._chkMultiChannel);
      this.Controls.Add(this._chkAutoPopup);
      this.Controls.Add(label1);
      this.Controls.Add(this._lblAutoSignout);
      this.Controls.Add(this._numAutoSignOut);
      this.Controls.Add(this._btnCancel);
      this.Controls.Add(this._btnApply);
      this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.Name = "OptionsForm";
      this.Text = "Program Options";
      ((System.ComponentModel.ISupportInitialize)(this._numAutoSignOut)).EndInit();
      this._grpPopup.ResumeLayout(false);
      this._grpPopup.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._numGrossChgLimits)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._numOpacity)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button _btnCancel;
    private System.Windows.Forms.Button _btnApply;
    private System.Windows.Forms.NumericUpDown _numAutoSignOut;
    private System.Windows.Forms.Label _lblAutoSignout;
    private System.Windows.Forms.CheckBox _chkAutoPopup;
    private System.Windows.Forms.CheckBox _chkMultiChannel;
    private System.Windows.Forms.Label _lblDefaultUnitName;
    private System.Windows.Forms.TextBox _txtDefaultUnitName;
    private System.Windows.Forms.CheckBox _chkSinglePopup;
    private System.Windows.Forms.CheckBox _chkHidePopupBorder;
    private System.Windows.Forms.TextBox _txtPopupTop;
    private System.Windows.Forms.TextBox _txtPopupLeft;
    private System.Windows.Forms.Label _lblTop;
    private System.Windows.Forms.Label _lblLeft;
    private System.Windows.Forms.Label _lblWidth;
    private System.Windows.Forms.Label _lblHeight;
    private System.Windows.Forms.TextBox _txtPopupWidth;
    private System.Windows.Forms.TextBox _txtPopupHeight;
    private System.Windows.Forms.GroupBox _grpPopup;
    private System.Windows.Forms.Button button3;
    private System.Windows.Forms.Button button4;
    private System.Windows.Forms.CheckBox _chkHidePopupTol;
    private System.Windows.Forms.CheckBox _chkDisablePopup;
    private System.Windows.Forms.Label _lblFolderLocation;
    private System.Windows.Forms.Button _btnBrowse;
    private System.Windows.Forms.TextBox _txtdir;
    private System.Windows.Forms.Label _lblGrossChgLimit;
    private System.Windows.Forms.NumericUpDown _numGrossChgLimits;
    private System.Windows.Forms.Label _lblPopupOpac;
    private System.Windows.Forms.NumericUpDown _numOpacity;
  }
}
