using System;
using System.Collections.Generic;
using System.Linq;

namespace PELRENIX.DothCore.Assets
{
    /// <summary>
    /// The dynamic asset loader: the assets the game has registered, each with its tags, looked
    /// up by type and tag. There are no asset files here, so it holds what the code registers.
    /// </summary>
    public partial class DyLoader
    {
        /// <summary>
        /// One registered asset and its tags.
        /// </summary>
        public class Entry
        {
            public readonly object Asset;
            public readonly HashSet<string> Tags;

            public Entry(object asset, IEnumerable<string> tags)
            {
                Asset = asset;
                Tags = new HashSet<string>(tags ?? Enumerable.Empty<string>());
            }
        }

        public static DyLoader instance { get; } = new DyLoader();

        private readonly List<Entry> _entries = new List<Entry>();

        /// <summary>
        /// Adds the asset under the tags given (none when null).
        /// </summary>
        public void Register(object asset, IEnumerable<string> tags = null)
        {
            if (asset != null)
            {
                _entries.Add(new Entry(asset, tags));
            }
        }

        public void Unregister(object asset)
        {
            _entries.RemoveAll(entry => ReferenceEquals(entry.Asset, asset));
        }

        /// <summary>
        /// The registered assets of type T that carry every tag given, in the order registered.
        /// </summary>
        public List<T> GetAll<T>(IEnumerable<string> tags = null) where T : class
        {
            var required = tags?.ToList() ?? new List<string>();
            return _entries
                .Where(entry => entry.Asset is T && required.All(entry.Tags.Contains))
                .Select(entry => (T)entry.Asset)
                .ToList();
        }

        /// <summary>
        /// One of the assets of type T that carry every tag given, drawn with the random given so
        /// a seed repeats the pick; null when none matches.
        /// </summary>
        public T GetRandom<T>(Random random, IEnumerable<string> tags = null) where T : class
        {
            var candidates = GetAll<T>(tags);
            return candidates.Count == 0 ? null : candidates[random.Next(candidates.Count)];
        }
    }
}
