using System;

namespace ForceView
{
    /// <summary>
    /// What the items of a connection menu built by Program.CommOffline do when clicked.
    /// </summary>
    public class ConnectHandlers
    {
        public EventHandler Ethernet { get; set; }
        public EventHandler Serial { get; set; }
        public EventHandler Usb { get; set; }
    }
}
