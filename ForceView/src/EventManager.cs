using System.Runtime.InteropServices;
using Talrenix.Cfm.Interop2;

namespace ForceView
{
    /// <summary>The events the program queued for another program, oldest first.</summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    [ProgId(ProgIds.Event), Guid("53713915-35C5-427E-98C1-1D0568C8E488")]
    public class EventManager : IEventManager
    {
        /// <summary>Takes the oldest event from the queue; None when it is empty.</summary>
        public void GetEventCode(out EventCode code, out int id, out int channel)
        {
            lock (Interop2.Events)
            {
                (code, id, channel) = Interop2.Events.Count > 0 ? Interop2.Events.Dequeue() : (EventCode.None, 0, 0);
                if (Interop2.Events.Count == 0)
                {
                    Interop2.EventsWaiting.Reset();
                }
            }
        }

        public int EventCount
        {
            get
            {
                lock (Interop2.Events)
                {
                    return Interop2.Events.Count;
                }
            }
        }

        /// <summary>The name of a wait handle that is set while events are queued.</summary>
        public string HandleName
        {
            get { return Interop2.HandleName; }
        }

        public void TriggerHeartBeat()
        {
            Interop2.TriggerEvent(EventCode.HeartBeat);
        }
    }
}
