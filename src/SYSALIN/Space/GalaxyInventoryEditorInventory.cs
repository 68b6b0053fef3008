using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The inventory of the galaxy editor: it spawns items into the world and keeps the ones it
    /// spawned. The last one woken is the instance the game asks for.
    /// </summary>
    public class GalaxyInventoryEditorInventory : MonoBehaviour
    {
        public static GalaxyInventoryEditorInventory Instance { get; private set; }

        public readonly List<GameObject> SpawnedItems = new List<GameObject>();

        /// <summary>
        /// The inventory in the scene; false when there is none.
        /// </summary>
        public static bool TryGetInstance(out GalaxyInventoryEditorInventory inventory)
        {
            inventory = Instance;
            return inventory != null;
        }

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Spawns a copy of the item's object at the given place; false when the definition holds
        /// no object.
        /// </summary>
        public bool TrySpawnItem(ItemDef item, Vector3 position, Quaternion rotation)
        {
            if (item == null || item.resource == null)
            {
                return false;
            }

            var spawned = Instantiate(item.resource.gameObject, position, rotation);
            SpawnedItems.RemoveAll(i => i == null);
            SpawnedItems.Add(spawned);
            return true;
        }
    }
}
