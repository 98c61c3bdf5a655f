/*
 * Shows and edits the program options. The constructor copies each value from Program.Settings
 * into its control and then applies translated captions. OnApply, which the Apply buttons call on
 * click, writes the controls back into Program.Settings, saves them and updates the idle timer.
 * The auto sign-out interval is stored in milliseconds but edited in seconds.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

using Talrenix.Utilities;

namespace ForceView {
  public partial class OptionsForm : Form, ITranslatable {
    /// <summary>
    /// Multi-channel setting as it was when the dialog opened; OnApply compares the saved value
    /// against it to decide whether to show the restart notice.
    /// </summary>
    private bool _initialMultiChannel;

    public OptionsForm() {
      InitializeComponent();

      // The range is set before the stored limit is assigned, because NumericUpDown throws when
      // Value falls outside Minimum..Maximum, so the stored limit must lie between 0 and 30.
      _numGrossChgLimits.Minimum = 0;
      _numGrossChgLimits.Maximum = 30;
      // Settings
      _txtDefaultUnitName.Text          = Program.Settings.DefaultUnitName;
      _initialMultiChannel              = Program.Settings.MultiChannel;
      _chkSinglePopup.Checked           = Program.Settings.SinglePopupWindow;
      _chkDisablePopup.Checked          = Program.Settings.IsPopupDisabled;
      // Milliseconds become seconds, e.g. 90000 shows as 90; the designer limits this control to
      // 60..600, so the stored value must convert into that range.
      _numAutoSignOut.Value             = Program.Settings.AutoSignOutInterval / 1000;
      _numGrossChgLimits.Value          = Program.Settings.UserGrossChgLimits;
      _chkAutoPopup.Checked             = Program.Settings.AutoStartupPopupMode;
      _chkHidePopupBorder.Checked       = Program.Settings.HidePopupBorder;
      _chkHidePopupTol.Checked          = Program.Settings.HidePopupTolerances;
      _txtPopupHeight.Text              = Program.Settings.SinglePopupWindowSize.Height.ToString();
      _txtPopupWidth.Text               = Program.Settings.SinglePopupWindowSize.Width.ToString();
      _txtPopupLeft.Text                = Program.Settings.SinglePopupWindowLocation.X.ToString();
      _txtPopupTop.Text                 = Program.Settings.SinglePopupWindowLocation.Y.ToString();
      _txtdir.Text                      = Program.Settings.ProfileFolder;
      // The control allows 25 to 100 (designer minimum, default maximum), so a stored opacity
      // outside that range throws here.
      _numOpacity.Value                 = (decimal)Program.Settings.PopupOpacity;
      _chkMultiChannel.Checked          = _initialMultiChannel;

      Translate(Program.RM, Talrenix.Utilities.ResourceManager.CultureInfo);
    }

    private void OnApply(object sender, EventArgs e) {
      // Save Settings
      Program.Settings.DefaultUnitName = _txtDefaultUnitName.Text;
      // Seconds back to milliseconds, e.g. 90 becomes 90000.
      Program.Settings.AutoSignOutInterval = (int)(_numAutoSignOut.Value * 1000);
      Program.Settings.UserGrossChgLimits = (int)_numGrossChgLimits.Value;
      Program.Settings.AutoStartupPopupMode = _chkAutoPopup.Checked;
      Program.Settings.MultiChannel = _chkMultiChannel.Checked;
      Program.Settings.SinglePopupWindow = _chkSinglePopup.Checked;
      Program.Settings.IsPopupDisabled = _chkDisablePopup.Checked;
      Program.Settings.HidePopupBorder = _chkHidePopupBorder.Checked;
      Program.Settings.HidePopupTolerances = _chkHidePopupTol.Checked;
      Program.Settings.ProfileFolder = _txtdir.Text;
      Program.Settings.PopupOpacity = (double)_numOpacity.Value;

      // Size and location are each replaced only when both of their fields parse as integers;
      // otherwise the previously stored value is kept.
      int h, w, top = 0, left = 0;
      if (int.TryParse(_txtPopupHeight.Text, out h) && int.TryParse(_txtPopupWidth.Text, out w)) {
        Program.Settings.SinglePopupWindowSize = new System.Drawing.Size(w, h);
      }
      if (int.TryParse(_txtPopupLeft.Text, out left) && int.TryParse(_txtPopupTop.Text, out top)) {
        Program.Settings.SinglePopupWindowLocation = new System.Drawing.Point(left, top);
      }

      // Saving comes first, so the idle timer takes the interval that was just stored.
      Program.Settings.Save();
      Program.IdleTimer.Interval = Program.Settings.AutoSignOutInterval;

      // Display restart warning
      if (_initialMultiChannel != Program.Settings.MultiChannel) {
        // Shown only when the multi-channel choice differs from the one read when the dialog
        // opened.
        MessageBox.Show("You must restart the application for this setting to take effect.", "ForceView", 
          MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    #region ITranslatable Members

    /// <summary>
    /// The title and Apply caption are looked up with the given culture; the other captions use the
    /// GetString overload without one.
    /// </summary>
    public void Translate(ResourceManager resources, CultureInfo culture) {
      this.Text                   = resources.GetString("UM_ProgramOptions", culture);
      _btnApply.Text              = resources.GetString("PO_Apply", culture);
      _btnCancel.Text             = resources.GetString("CP_Cancel");
      _lblAutoSignout.Text        = resources.GetString("PO_AutoSignOut");
      _lblDefaultUnitName.Text    = resources.GetString("PO_DefaultUnitName");
      _chkAutoPopup.Text          = resources.GetString("PO_StartPopup");
      _chkMultiChannel.Text       = resources.GetString("MDI_MultiChannel");
      _chkSinglePopup.Text        = resources.GetString("PO_SinglePopup");
      _chkDisablePopup.Text       = resources.GetString("PO_DisablePopup");
      _chkHidePopupBorder.Text    = resources.GetString("PO_HidePopupBorder");
      _chkHidePopupTol.Text       = resources.GetString("PO_HidePopupTolerances");
      _grpPopup.Text              = resources.GetString("PO_PopSizePosition");
      _lblHeight.Text             = resources.GetString("HC_Title");
      _lblWidth.Text              = resources.GetString("PO_Width");
      _lblTop.Text                = resources.GetString("PO_Top");
      _lblLeft.Text               = resources.GetString("PO_Left");
      _lblGrossChgLimit.Text      = resources.GetString("PO_GrossChgLimit");
      _lblFolderLocation.Text     = resources.GetString("PO_FolderLocation");
      _btnBrowse.Text             = resources.GetString("EX_Browse");
    }

    #endregion

    /// <summary>
    /// The path is copied only when the dialog returns OK. Because the text box is read-only, this
    /// is the only way to change it here.
    /// </summary>
    private void OnBrowseFolder(object sender, EventArgs e) {

      using (FolderBrowserDialog objFolderBrowserDlg = new FolderBrowserDialog()) {
        DialogResult objResult = objFolderBrowserDlg.ShowDialog();
        if (objResult == DialogResult.OK) {
          _txtdir.Text = objFolderBrowserDlg.SelectedPath;
        }
      }
    }
  }
}
