// Stand-in for the maker's Talrenix.Utilities library: a count of work in progress that can be
// tested for zero.
using System;
using System.Threading;

namespace Talrenix.Utilities
{
    public class ResourceCounter : IDisposable
    {
        private readonly ManualResetEvent _zero = new ManualResetEvent(true);
        private int _count;

        public void Enter()
        {
            lock (_zero)
            {
                _count++;
                _zero.Reset();
            }
        }

        public void Exit()
        {
            lock (_zero)
            {
                if (--_count == 0)
                    _zero.Set();
            }
        }

        /// <summary>True when the count is zero within the timeout.</summary>
        public bool WaitOne(int millisecondsTimeout)
        {
            return _zero.WaitOne(millisecondsTimeout);
        }

        public void Dispose()
        {
            _zero.Close();
        }
    }
}
