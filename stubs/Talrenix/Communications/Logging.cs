// Stand-in for the maker's Talrenix.Communications library: the base of a log writer, a state that
// Start, Resume and Stop change and announce.
using System;

namespace Talrenix.Communications
{
    /// <summary>CreateNew, ContinueExisting and Stopped are announced; after Stopped the state is None again.</summary>
    public enum LogState
    {
        None,
        CreateNew,
        ContinueExisting,
        Stopped,
    }

    public class Logging : IDisposable
    {
        public Logging(string path)
        {
            Path = path;
        }

        public event TypedEventHandler<LogState> StateChanged;

        public string Path { get; set; }

        public LogState State { get; private set; }

        /// <summary>Starts a new log at Path.</summary>
        public void Start()
        {
            SetState(LogState.CreateNew);
        }

        /// <summary>Continues the log at Path.</summary>
        public void Resume()
        {
            SetState(LogState.ContinueExisting);
        }

        public void Stop()
        {
            SetState(LogState.Stopped);
            State = LogState.None;
        }

        public virtual void Dispose()
        {
            if (State != LogState.None)
                Stop();
        }

        /// <summary>Takes an object a connection parsed; a writer that logs what arrives overrides it.</summary>
        protected virtual void OnObjectParsed(object sender, object obj)
        {
        }

        private void SetState(LogState state)
        {
            State = state;
            var handler = StateChanged;
            if (handler != null)
                handler(this, state);
        }
    }
}
