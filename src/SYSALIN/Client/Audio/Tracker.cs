using System;
using System.Collections.Generic;

namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// Where a debug readout is meant to show.
    /// </summary>
    [Flags]
    public enum TrackerFlags
    {
        None = 0,
        World = 1,
    }

    /// <summary>
    /// A debug readout fetched by group and name (say "Music", "Music Danger"), keeping the
    /// latest text and flags set under each key.
    /// </summary>
    public class Tracker
    {
        private static readonly Dictionary<(string, string), Tracker> Trackers = new Dictionary<(string, string), Tracker>();

        private readonly Dictionary<string, (string Text, TrackerFlags Flags)> _entries = new Dictionary<string, (string Text, TrackerFlags Flags)>();

        public string Group { get; }
        public string Name { get; }

        /// <summary>
        /// The latest text and flags set under each key.
        /// </summary>
        public IReadOnlyDictionary<string, (string Text, TrackerFlags Flags)> Entries => _entries;

        private Tracker(string group, string name)
        {
            Group = group;
            Name = name;
        }

        /// <summary>
        /// The tracker of this group and name, made on first use.
        /// </summary>
        public static Tracker FetchTracker(string group, string name)
        {
            if (!Trackers.TryGetValue((group, name), out Tracker tracker))
            {
                tracker = new Tracker(group, name);
                Trackers[(group, name)] = tracker;
            }

            return tracker;
        }

        public void Set(string key, string text, TrackerFlags flags)
        {
            _entries[key] = (text, flags);
        }
    }
}
