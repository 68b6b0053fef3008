namespace Client.Player.Interactions
{
    using System.Collections.Generic;
    using Gameplay.Mutators;
    using ResourceAssets;
    using UnityEngine;

    /// <summary>
    /// The context data of the items met at run time, by asset guid: weapon mods (their prefab)
    /// and mutators (their data), which context modifiers use to describe them.
    /// </summary>
    public partial class ContextInfoDatabase
    {
        /// <summary>
        /// Entries of one kind by asset guid.
        /// </summary>
        public class Table<T>
        {
            public readonly Dictionary<GUIDUnion, T> Entries = new Dictionary<GUIDUnion, T>();

            public void Set(GUIDUnion guid, T value)
            {
                Entries[guid] = value;
            }

            public bool HasValue(GUIDUnion guid, out T value)
            {
                return Entries.TryGetValue(guid, out value) && value != null;
            }
        }

        /// <summary>
        /// A weapon mod as the database knows it: the prefab carrying its mod component.
        /// </summary>
        public class ModEntry
        {
            public GameObject Prefab;
        }

        public static ContextInfoDatabase RuntimeDB { get; } = new ContextInfoDatabase();

        public readonly Table<ModEntry> Mods = new Table<ModEntry>();

        public readonly Table<MutatorData> Mutators = new Table<MutatorData>();
    }
}
