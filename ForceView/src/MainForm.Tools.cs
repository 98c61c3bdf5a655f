/*
 * Adds sign-out, device maintenance, options and security manager commands to the main window's
 * menus. Each device command works on the active device window's current channel, first checks the
 * user's privilege for it, and reports failures through CfmMessages. The Clear Counters item is
 * enabled from _clearEnabled each time the Device menu opens. Options re-applies settings to every
 * device window after its dialog is accepted.
 */
using System;
using System.Windows.Forms;
using Talrenix.Cfm.Library;
using Talrenix.Cfm.Protocol;
using Talrenix.Utilities;

namespace ForceView
{
    public partial class MainForm
    {
        private ToolStripMenuItem _mSignOut;
        private ToolStripMenuItem _mClearCounters;

        partial void InitializeToolCommands()
        {
            _mSignOut = new ToolStripMenuItem(Program.RM.GetString("MDI_SignOut"), null, OnSignOut);
            // Sign Out is placed directly after Sign In in the File menu.
            _mFile.DropDownItems.Insert(_mFile.DropDownItems.IndexOf(_mSignIn) + 1, _mSignOut);

            _mClearCounters = new ToolStripMenuItem(Program.RM.GetString("UM_ClearCounters"), null, OnClearCounters);
            _mDevice.DropDownItems.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem(Program.RM.GetString("ATC_AutoToleranceCalculation") + "...", null, OnAutoTolCalc),
                _mClearCounters,
                new ToolStripMenuItem(Program.RM.GetString("UM_ResetDefaults") + "...", null, OnResetDefaults),
            });
            // The flag is read when the menu opens, so the item reflects the latest
            // UpdateClearOptions call.
            _mDevice.DropDownOpening += (sender, e) => _mClearCounters.Enabled = _clearEnabled;

            _mTools.DropDownItems.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem(Program.RM.GetString("UM_ProgramOptions") + "...", null, OnOptions),
                new ToolStripMenuItem(Program.RM.GetString("MDI_SecurityManager") + "...", null, OnSecurityManager),
            });
        }

        private void OnSignOut(object sender, EventArgs e)
        {
            Program.SignOut();
        }

        /// <summary>Clears the pass and fail counters and the Cpk statistics of the selected channel on the device.</summary>
        private void OnClearCounters(object sender, EventArgs e)
        {
            DeviceForm form = ActiveDeviceForm;
            if (form == null || !Program.CheckAuthorization(Program.User.Counters))
            {
                return;
            }
            CfmChannel channel = form.CurrentChannel;
            // Short-circuit: a disconnected device is sent nothing, and a failed counter clear
            // skips the Cpk clear. Any of the three failures shows the same no-connection message.
            if (!channel.CfmModel.Connected || !channel.ClearCounters() || !channel.ClearCountersCpk())
            {
                CfmMessages.NoConnection();
            }
        }

        /// <summary>
        /// Resets the device to its factory defaults: a 2100 as a whole, other types the selected
        /// channel with the global defaults.
        /// </summary>
        private void OnResetDefaults(object sender, EventArgs e)
        {
            DeviceForm form = ActiveDeviceForm;
            if (form == null || !Program.CheckAuthorization(Program.User.ResetDefaults))
            {
                return;
            }
            CfmChannel channel = form.CurrentChannel;
            CfmDeviceModel model = channel.CfmModel;
            if (!model.Connected)
            {
                CfmMessages.NoConnection();
                return;
            }
            // The question names the channel and must be answered Yes before anything is written.
            if (MessageBox.Show(string.Format(Program.RM.GetString("msg_SureResetDefaults"), Program.NameOf(channel)), "ForceView",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // Other device types reset one channel by zero-based index, so channel 2 is sent as 1.
            bool reset = model.CfmType == CfmType.Cfm2100
                ? model.ResetToDefaults()
                : model.ResetToDefaults(channel.Number - 1, DefaultScope.GlobalDefaults);
            if (!reset)
            {
                CfmMessages.CannotWriteSettings();
            }
        }

        /// <summary>Saves the program options and applies those that show in open windows.</summary>
        private void OnOptions(object sender, EventArgs e)
        {
            if (!Program.CheckAuthorization(Program.User.ProgramOptions))
            {
                return;
            }
            using (var options = new OptionsForm())
            {
                // Cancelling returns before anything is refreshed.
                if (options.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            // This repeats the caption choice made at load, since the options may change whether
            // popups are disabled.
            _mPopupMode.Text = Program.RM.GetString(Program.Settings.IsPopupDisabled ? "MDI_MinimizeMDI" : "MDI_PopupMode");
            // Each device window is retranslated and has its tab names and trend dragging limits
            // reset; then the title and the Window menu names are updated.
            foreach (DeviceForm form in Program.DeviceForms())
            {
                form.Translate(Program.RM, ResourceManager.CultureInfo);
                form.SynchronizeTabNames();
                form.SetTrendDraggingLimits();
            }
            UpdateTaskLabels();
        }

        /// <summary>The security manager hands out every privilege, so only a user who holds them all may open it.</summary>
        private void OnSecurityManager(object sender, EventArgs e)
        {
            // A generated string with no '0' opens the manager at once; otherwise the secret check
            // must pass.
            if (Program.User.GenerateString().IndexOf('0') >= 0 && !Program.PassSecretCheck())
            {
                return;
            }
            using (var manager = new UserManager(Program.UserDatabase))
            {
                manager.ShowDialog();
            }
        }
    }
}
