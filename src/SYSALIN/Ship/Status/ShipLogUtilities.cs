using System;
using System.Collections.Generic;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// The ship's log: the lines written to it this session, in order.
    /// </summary>
    public static class ShipLogUtilities
    {
        public static readonly List<string> Entries = new List<string>();

        /// <summary>
        /// Raised with each line as it is written.
        /// </summary>
        public static event Action<string> EntryWritten;

        public static void WriteToLog(string message)
        {
            Entries.Add(message);
            EntryWritten?.Invoke(message);
        }
    }
}
