/*
 * Bit flags, so one LoadProfile result can report several conditions, e.g. InvalidId |
 * InvalidChannel = 1 + 2 = 3.
 */
using System;
using System.Runtime.InteropServices;

namespace Talrenix.Cfm.Interop2
{
    [Flags]
    [ComVisible(true)]
    public enum LoadProfileError
    {
        None = 0,
        InvalidId = 1,
        InvalidChannel = 2,
        AccessDenied = 4,
        DeviceCommError = 8,
        AutoCreateDefaults = 16,
        InvalidProfile = 32,
    }
}
