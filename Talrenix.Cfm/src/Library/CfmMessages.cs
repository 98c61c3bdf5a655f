/*
 * Routes every message through Show, which adds the common title, with fixed English text rather
 * than strings looked up by key. Yes/No questions return the DialogResult for the caller to test;
 * the rest return nothing. Warnings mostly mark a refused input or action, errors a failed read,
 * write or check, and information a finished step or notice.
 */
using System;
using System.Windows.Forms;

namespace Talrenix.Cfm.Library
{
    /// <summary>
    /// The message boxes the program shows, titled "ForceView".
    /// </summary>
    public static class CfmMessages
    {
        private static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, "ForceView", buttons, icon);
        }

        /// <summary>
        /// Only the exception's Message is shown, not its type or stack trace; the caller picks
        /// buttons and icon, but the result is discarded, so no choice beyond closing the box can
        /// be read.
        /// </summary>
        public static void ExceptionError(Exception e, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Show(e.Message, buttons, icon);
        }

        /// <summary>
        /// string.Format inserts lower and upper as given, so the caller formats the numbers; a
        /// null argument appears as an empty string.
        /// </summary>
        public static DialogResult UpdateToleranceTo(string lower, string upper)
        {
            return Show(string.Format("Update the tolerances to {0} and {1}?", lower, upper), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Shows the refusal only; nothing is returned, so stopping the edit is left to the caller.
        /// </summary>
        public static void CannotEditAdmin()
        {
            Show("The admin user cannot be edited.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void CannotRemoveAdmin()
        {
            Show("The admin user cannot be removed.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Like the admin cases, a warning with no result; the caller must skip the removal itself.
        /// </summary>
        public static void CannotRemoveDefault()
        {
            Show("The default user cannot be removed.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Profile and settings failures use separate texts but the same Error icon and OK button.
        /// </summary>
        public static void CannotWriteProfile()
        {
            Show("The profile could not be written to the device.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void CannotWriteSettings()
        {
            Show("The settings could not be written to the device.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The caller must test the result for Yes before clearing anything on the device.
        /// </summary>
        public static DialogResult ClearCalibrationConfirm()
        {
            return Show("Clear the calibration data of this channel on the device?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static void FailedClearCalibrateData()
        {
            Show("The calibration data could not be cleared on the device.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shown with an error icon, since the file is refused rather than converted.
        /// </summary>
        public static void FV3Logfile()
        {
            Show("This log file was written by ForceView 3 and cannot be opened.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void IncompatibleLog()
        {
            Show("This log file does not match the device type, so it cannot be added to.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void InvalidFile()
        {
            Show("The file could not be read or is not a valid settings file.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void InvalidFormat()
        {
            Show("The date is not in a valid format.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void NoConnection()
        {
            Show("The device is not connected.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void NoEntries()
        {
            Show("No log entries were found.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void NoSettingsChangesDetected()
        {
            Show("No settings were changed.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Only informs with an OK box; this method converts nothing itself.
        /// </summary>
        public static void OldLogFileAutoConvert()
        {
            Show("This log file has an old format and is converted to a .fvdb file.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void PasswordEmpty()
        {
            Show("The password cannot be empty.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void PathAlreadyInUse()
        {
            Show("This log file is already in use.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Information rather than error, since only the scope of the file is reported.
        /// </summary>
        public static void ProfileFileIncomplete()
        {
            Show("A profile file holds only the channel settings; the other settings are not included.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ProfileWritten()
        {
            Show("The profile was written to the device.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void SettingsCsvExported()
        {
            Show("The settings were exported.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void SettingsLoaded()
        {
            Show("The settings were loaded.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void SettingsSaved()
        {
            Show("The settings were saved.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns the answer for the caller to test before removing anything.
        /// </summary>
        public static DialogResult SureDeleteUser()
        {
            return Show("Remove the selected user?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static void UserAlreadyExists()
        {
            Show("A user with this name already exists.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Name and password checks share the warning style of the other refused inputs.
        /// </summary>
        public static void UsernameEmpty()
        {
            Show("The user name cannot be empty.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Shows an error and returns nothing, so the caller decides whether loading stops.
        /// </summary>
        public static void WrongTypeSettings()
        {
            Show("These settings are for a different device type.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
