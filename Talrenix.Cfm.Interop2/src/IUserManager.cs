/*
 * Dual COM interface for opening the user manager, logging out, assigning UserPermission flags by
 * username and getting display text for each permission.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Talrenix.Cfm.Interop2
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3A1E2AD8-EC6B-4F0D-9A11-32C22D953A28")]
    public interface IUserManager
    {
        void ShowUserManager();
        /// <summary>
        /// COM has no overloading, so this positioned overload is exported under a decorated name
        /// such as ShowUserManager_2.
        /// </summary>
        void ShowUserManager(int x, int y);
        bool Logout();
        bool SetPermission(string username, UserPermission permission);
        Dictionary<UserPermission, string> GetPermissionTranslation();
    }
}
