/*
 * On every hit, spawns each listed item at the component's central position through the inventory
 * singleton, and does nothing when no instance exists. LookRotation of a position faces along the
 * direction from the world origin to that position.
 */
using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Assertions;

namespace SYSALIN.Space
{
    public sealed class DestroyableHitImpactItemDrop : DestroyableComponentEffect
    {
        [SerializeField]
        public List<CloneStarObjectRef> itemsToDropOnHit;
        public override void OnHit()
        {
            if (GalaxyInventoryEditorInventory.TryGetInstance(out var inventory))
            {
                for (int i = 0; i < itemsToDropOnHit.Count; i++)
                {
                    var def = itemsToDropOnHit[i];
                    var itemDef = def.GetAsset() as ItemDef;
                    Assert.IsNotNull(itemDef);
                    inventory.TrySpawnItem(itemDef, DestroyableComponent.CentralPosition,
                        Quaternion.LookRotation(DestroyableComponent.CentralPosition));
                }
            }
        }
    }
}
