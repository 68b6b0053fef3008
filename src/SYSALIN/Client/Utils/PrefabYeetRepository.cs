using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// The prefabs the game spawns at run time, registered by asset guid. Registered is false only
    /// while a registration pass runs (BeginRegistration to CompleteRegistration).
    /// </summary>
    public class PrefabYeetRepository
    {
        public static PrefabYeetRepository Instance { get; } = new PrefabYeetRepository();

        public readonly Dictionary<GUIDUnion, GameObject> Prefabs = new Dictionary<GUIDUnion, GameObject>();

        public bool Registered { get; private set; } = true;

        public void BeginRegistration()
        {
            Registered = false;
        }

        public void Register(GUIDUnion guid, GameObject prefab)
        {
            if (prefab != null)
            {
                Prefabs[guid] = prefab;
            }
        }

        /// <summary>
        /// Marks the registration pass as done.
        /// </summary>
        public void CompleteRegistration()
        {
            Registered = true;
        }

        public bool TryGetPrefab(GUIDUnion guid, out GameObject prefab)
        {
            return Prefabs.TryGetValue(guid, out prefab) && prefab != null;
        }
    }
}
