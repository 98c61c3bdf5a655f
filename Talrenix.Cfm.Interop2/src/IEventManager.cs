/*
 * Dual COM interface from which a client reads an event as a code with the device id and channel
 * it concerns, and can request a heartbeat.
 */
using System;
using System.Runtime.InteropServices;

namespace Talrenix.Cfm.Interop2
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("07E8CC19-C470-4FE2-8197-ADC37979B263")]
    public interface IEventManager
    {
        void GetEventCode(out EventCode code, out int id, out int channel);
        int EventCount { get; }
        string HandleName { get; }
        void TriggerHeartBeat();
    }
}
