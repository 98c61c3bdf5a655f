/*
 * Permission bits that combine into one value for SetPermission, e.g. Learn | Configuration |
 * RealTime = 0x01 + 0x02 + 0x04 = 0x07.
 */
using System;
using System.Runtime.InteropServices;


namespace Talrenix.Cfm.Interop2
{
    [Flags]
    [ComVisible(true)]
    public enum UserPermission
    {
        None = 0,
        Learn = 0x01,
        Configuration = 0x02,
        RealTime = 0x04,
        ClearCounter = 0x08,
        /// <summary>
        /// 0x010 is the same as 0x10, i.e. 16; the leading zero does not change the value.
        /// </summary>
        Profiler = 0x010,
        ResetDefaults = 0x020,
        AddRemoveDevices = 0x040,
        MovePopups = 0x080,
        AccessAutogen = 0x0100,
        ProgramOptions = 0x0200,
        GrossChgLimit = 0x0400,
        ATCBatchLogging = 0x0800
    }
}
