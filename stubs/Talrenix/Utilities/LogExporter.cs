// Stand-in for the maker's Talrenix.Utilities library: the base of a log export running on its own
// thread, raising its events on the thread of a window.
using System;
using System.Windows.Forms;

namespace Talrenix.Utilities
{
    public abstract class LogExporter
    {
        private readonly Control _control;

        protected string path;
        protected int current;
        protected volatile bool running;

        protected LogExporter(string path, Control c)
        {
            this.path = path;
            _control = c;
        }

        public event EventHandler EntryParsed;
        public event EventHandler Finished;

        public int CurrentIndex
        {
            get { return current; }
        }

        public abstract void Start();

        public virtual void Cancel()
        {
            running = false;
        }

        protected void ThrowEntryParsedEvent()
        {
            Raise(EntryParsed);
        }

        protected void ThrowFinishedEvent()
        {
            Raise(Finished);
        }

        /// <summary>Waits for the handlers on the window's thread; nothing is raised once the window is gone.</summary>
        private void Raise(EventHandler handler)
        {
            if (handler != null && !_control.IsDisposed)
                _control.Invoke(handler, this, EventArgs.Empty);
        }
    }
}
