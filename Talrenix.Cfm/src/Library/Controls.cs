namespace Talrenix.Cfm.Library
{
    /// <summary>
    /// Framing bytes of the device's text replies (CommHandlers). A type of this namespace, since
    /// here the simple name Controls would otherwise bind to the namespace Talrenix.Cfm.Controls.
    /// Every text frame ends in a carriage return, so ETX is 0x0D.
    /// </summary>
    public enum Controls : byte
    {
        STX = 0x02,
        ETX = 0x0D,
    }
}
