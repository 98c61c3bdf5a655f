namespace Talrenix.Cfm.Interop
{
    /// <summary>
    /// The events of the first automation interface; each has the number of its namesake in
    /// Talrenix.Cfm.Interop2.EventCode.
    /// </summary>
    public enum EventCode
    {
        ConnectionStateChanged = 7,
        ShowFormClick = 8,
    }
}
