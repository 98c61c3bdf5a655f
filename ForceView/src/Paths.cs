using System;
using System.Collections.Generic;

namespace ForceView
{
    /// <summary>
    /// The log files the device models write to, so that no two devices log to the same file.
    /// </summary>
    public static class Paths
    {
        private static readonly HashSet<string> _paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Reserves the path; false when another device holds it already.</summary>
        public static bool Add(string path)
        {
            lock (_paths)
            {
                return _paths.Add(path);
            }
        }

        public static void Remove(string path)
        {
            lock (_paths)
            {
                _paths.Remove(path);
            }
        }
    }
}
