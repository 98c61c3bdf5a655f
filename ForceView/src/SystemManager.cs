/*
 * Lets other processes reach the program's users through COM: they can open the user manager
 * dialog, sign the current user out, replace a user's permissions and list the permission names.
 * Each entry point hands its work to Program.MdiParent through Invoke or BeginInvoke, so it runs
 * on the thread that owns the main window. The Flags table links each UserPermission bit to a
 * setter on CfmUser and a resource key. SetPermission and GetPermissionTranslation both walk that
 * table, so a permission left out of it is neither written nor translated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Talrenix.Cfm.Interop2;
using Talrenix.Cfm.Library;

namespace ForceView
{
    /// <summary>The users of the program, for another program (IUserManager under the "system" ProgId).</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ProgId(ProgIds.System), Guid("9333F98B-8FD5-4651-B782-9792004A669D")]
    public class SystemManager : IUserManager
    {
        /// <summary>Each permission, the user flag of the same meaning and the key of its text in the user editor.</summary>
        private static readonly (UserPermission Permission, Action<CfmUser, bool> Set, string Key)[] Flags =
        {
            (UserPermission.Learn, (u, v) => u.Learn = v, "IO_InputTypeLearn"),
            (UserPermission.Configuration, (u, v) => u.Configuration = v, "UM_Configuration"),
            (UserPermission.RealTime, (u, v) => u.Realtime = v, "UM_Realtime"),
            (UserPermission.ClearCounter, (u, v) => u.Counters = v, "UM_ClearCounters"),
            (UserPermission.Profiler, (u, v) => u.Profiler = v, "PF_Profiler"),
            (UserPermission.ResetDefaults, (u, v) => u.ResetDefaults = v, "UM_ResetDefaults"),
            (UserPermission.AddRemoveDevices, (u, v) => u.Connection = v, "UM_Connection"),
            (UserPermission.MovePopups, (u, v) => u.MovePopups = v, "UM_MovePopups"),
            (UserPermission.AccessAutogen, (u, v) => u.Autogen = v, "UM_Autogen"),
            (UserPermission.ProgramOptions, (u, v) => u.ProgramOptions = v, "UM_ProgramOptions"),
            (UserPermission.GrossChgLimit, (u, v) => u.SPCGrossAdj = v, "UM_GrossChgLimit"),
            (UserPermission.ATCBatchLogging, (u, v) => u.ATCBatchLog = v, "UM_ATCBatchLog"),
        };

        public void ShowUserManager()
        {
            ShowUserManager(null);
        }

        public void ShowUserManager(int x, int y)
        {
            ShowUserManager(new Point(x, y));
        }

        /// <summary>
        /// BeginInvoke queues the dialog and returns at once, so the COM caller does not wait while
        /// the modal user manager is open. A null location keeps the form's own start position;
        /// otherwise the form opens at the given screen point.
        /// </summary>
        private static void ShowUserManager(Point? location)
        {
            Program.MdiParent.BeginInvoke((MethodInvoker)(() =>
            {
                using (var form = new UserManager(Program.UserDatabase))
                {
                    if (location != null)
                    {
                        form.StartPosition = FormStartPosition.Manual;
                        form.Location = location.Value;
                    }
                    form.ShowDialog(Program.MdiParent);
                }
            }));
        }

        public bool Logout()
        {
            // Invoke, unlike BeginInvoke above, blocks until sign-out has run. The idle timer is
            // stopped and started again to restart its countdown.
            Program.MdiParent.Invoke((MethodInvoker)(() =>
            {
                Program.SignOut();
                Program.IdleTimer.Stop();
                Program.IdleTimer.Start();
            }));
            return true;
        }

        /// <summary>Gives the user exactly the given permissions; false for an unknown user.</summary>
        public bool SetPermission(string username, UserPermission permission)
        {
            // Invoke returns the lambda's result as object, hence the cast. Every flag in the
            // table is set or cleared from its bit, so bits missing from the mask are revoked;
            // e.g. Learn | Profiler sets those two flags and clears the other ten.
            return (bool)Program.MdiParent.Invoke((Func<bool>)(() =>
            {
                // The name must match exactly and case-sensitively, and the first match wins if a
                // name repeats.
                CfmUser user = Program.UserDatabase.Users.FirstOrDefault(u => u.Username == username);
                if (user == null)
                {
                    return false;
                }
                foreach (var flag in Flags)
                {
                    flag.Set(user, (permission & flag.Permission) != 0);
                }
                // The update is queued and committed before true is returned.
                Program.UserDatabase.QueueUpdate(user);
                Program.UserDatabase.Commit();
                return true;
            }));
        }

        public Dictionary<UserPermission, string> GetPermissionTranslation()
        {
            // ToDictionary throws on a repeated key, so each UserPermission may appear in Flags
            // only once.
            return Flags.ToDictionary(flag => flag.Permission, flag => Program.RM.GetString(flag.Key));
        }
    }
}
