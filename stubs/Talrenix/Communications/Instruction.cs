// Stand-in for the maker's Talrenix.Communications library: an instruction sent to a device and
// the delegates and event data its connection uses to match the reply.
using System;

namespace Talrenix.Communications
{
    public delegate void TypedEventHandler<T>(object sender, T e);

    /// <summary>Returns true when the event completes what the caller waits for.</summary>
    public delegate bool PredicateEventHandler<T>(object sender, T e);

    public class ResponseEventArgs : EventArgs
    {
        public Instruction Instruction { get; set; }
        public object Object { get; set; }
    }

    public enum ProcessError
    {
        Nothing,
        NotConnected,
        SendFailed,
        Timeout,
    }

    /// <summary>
    /// A request: the bytes to send and the predicate that accepts its reply. The predicate
    /// usually stores the reply in Tag.
    /// </summary>
    public class Instruction
    {
        private readonly PredicateEventHandler<ResponseEventArgs> _handler;

        public Instruction(PredicateEventHandler<ResponseEventArgs> handler)
        {
            _handler = handler;
        }

        public PredicateEventHandler<ResponseEventArgs> Handler
        {
            get { return _handler; }
        }

        public byte[] Command { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Checksum character of a text frame: the sum of every character before it, STX
        /// included, kept to six bits and moved into the printable range, so it is never a
        /// control byte such as CR.
        /// </summary>
        public static int GetChecksum(string data)
        {
            int sum = 0;
            foreach (char c in data)
                sum += c;
            return (sum & 0x3F) | 0x20;
        }
    }
}
