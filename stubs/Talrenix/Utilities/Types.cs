// Stand-in for the maker's Talrenix.Utilities library: the small shared types the product names.
using System.Globalization;

namespace Talrenix.Utilities
{
    /// <summary>A window or component that sets its texts from the string table.</summary>
    public interface ITranslatable
    {
        void Translate(ResourceManager resources, CultureInfo culture);
    }

    public class Pair<T1, T2>
    {
        public Pair(T1 a, T2 b)
        {
            A = a;
            B = b;
        }

        public T1 A { get; set; }
        public T2 B { get; set; }
    }

    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected,
    }

    /// <summary>
    /// Result of a device model's status poll. The views treat the aliases alike: a failed
    /// connection, a device that does not answer, and a failed poll.
    /// </summary>
    public enum PollStatus
    {
        OK = 0,
        ConnectFail = 1,
        ConnectionFail = ConnectFail,
        CommsError = ConnectFail,
        Offline = 2,
        DeviceOffline = Offline,
        PollFail = 3,
        PollError = PollFail,
        NotEnabledError = 4,
    }

    /// <summary>Sent to and read from a channel as one hex digit.</summary>
    public enum ValidationMode
    {
        Off = 0,
        On = 1,
    }

    public interface IDeviceInfo
    {
        string SerialNumber { get; }
    }

    public interface IValidationModeResponse
    {
        ValidationMode ValidationMode { get; }
    }
}
