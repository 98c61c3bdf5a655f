using Talrenix.Cfm.Protocol;

namespace Talrenix.Cfm.Library
{
    /// <summary>
    /// A log entry's comment and class, written back to the log by id.
    /// </summary>
    public interface ILogComment
    {
        int Id { get; }
        string Comment { get; }
        int ClassID { get; }
    }

    /// <summary>
    /// What a channel last received: its run curve, mode and channel settings.
    /// </summary>
    public interface IChannelResponses
    {
        ICurveResponse RunCurve { get; }
        ModeResponse Mode { get; }
        IChannelSettings ChannelSettings { get; }
    }
}
