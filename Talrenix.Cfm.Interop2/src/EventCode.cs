/*
 * Event codes that an IEventManager client reads through GetEventCode, exposed to COM so each
 * numeric value crosses the interop boundary unchanged.
 */
using System.Runtime.InteropServices;

namespace Talrenix.Cfm.Interop2
{
    [ComVisible(true)]
    public enum EventCode
    {
        None = 0,
        EnterPopupMode = 1,
        ExitPopupMode = 2,
        ApplicationExit = 3,
        DeviceAdded = 4,
        DeviceRemoved = 5,
        DeviceError = 6,
        ConnectionStateChanged = 7,
        ShowFormClick = 8,

        LearnSuccess = 10,
        ApplicationStart = 11,
        LearnFailed = 12,
        RunSuccess = 13,
        RunFailed = 14,

        /// <summary>
        /// HeartBeat sits far above the other codes, so it cannot collide with them if new codes
        /// are added.
        /// </summary>
        HeartBeat = 1000,
    }

}
