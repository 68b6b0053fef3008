using System.Collections.Generic;

namespace Gameplay.Utilities
{
    public partial class StatTagCollection
    {
        /// <summary>
        /// Values kept in the collection by name (a timer's seconds, its events), beside the typed stats.
        /// </summary>
        private readonly Dictionary<string, object> _namedStats = new Dictionary<string, object>();

        /// <summary>
        /// Sets the named value; false when no name is given.
        /// </summary>
        public bool TrySetStat(string name, object value)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            _namedStats[name] = value;
            return true;
        }

        /// <summary>
        /// The named value, or null when it is not set or of another type.
        /// </summary>
        public T? TryGetStatValue<T>(string name, T? unused = null) where T : struct
        {
            return _namedStats.TryGetValue(name, out var value) && value is T typed ? typed : (T?)null;
        }

        /// <summary>
        /// The named value, or null when it is not set or of another type.
        /// </summary>
        public T TryGetStatValue<T>(string name, T unused = null) where T : class
        {
            return _namedStats.TryGetValue(name, out var value) ? value as T : null;
        }
    }
}
