/*
 * On kill, spawns every entry of spawnItems at the killed component's central position through the
 * inventory singleton, and skips them all when no instance exists; each entry must resolve to an
 * ItemDef.
 */
using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Assertions;

namespace SYSALIN.Space
{
    public class DestroyableItemDrop : DestroyableComponentEffect
    {
        public List<CloneStarObjectRef> spawnItems = new List<CloneStarObjectRef>();

        public override void OnKilled(DestroyableComponent destroyableComponent)
        {
            if (GalaxyInventoryEditorInventory.TryGetInstance(out var inventory))
            {
                for (int i = 0; i < spawnItems.Count; i++)
                {
                    var def = spawnItems[i];
                    var itemDef = def.GetAsset() as ItemDef;
                    Assert.IsNotNull(itemDef);
                    // The rotation faces away from the world origin.
                    inventory.TrySpawnItem(itemDef, destroyableComponent.CentralPosition, Quaternion.LookRotation(destroyableComponent.CentralPosition));
                }
            }
        }
    }
}
