/*
 * Reports items added to the shared unlock pool, optionally narrowed to one target item and one
 * unlock kind. Setup listens on the model bus channel into _listeners; the handler filters by item
 * guid, then by unlock type when DifferentiateOnType is set, and passes the result to CheckState.
 */
using SYSALIN.Client;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class SharedUnlockPoolEvent : AbstractShipStatusEventWithReplacement
    {
        [Code.Utilities.Attributes.BoolToggleButtons("Perk OR Recycle", "Perk AND Recycle")]
        public bool DifferentiateOnType;
        [Code.Utilities.Attributes.BoolToggleButtons("Perk", "Recycle")]
        public bool TriggerOnPerkAddition;
        /// <summary>
        /// A null TargetItem accepts any item; otherwise its orbitObjectRef target guid must equal
        /// the added item's guid, and other items return without a check.
        /// </summary>
        public Client.Utils.CsObjectReference TargetItem;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            mb.OnItemAddedToSharedUnlockPool.Listen(ItemAddedToSharedUnlockPoolFired, _listeners);
        }

        public void ItemAddedToSharedUnlockPoolFired(GUIDUnion itemGuid, FabricatorModule.ItemUnlockType unlockType)
        {
            if (TargetItem != null && TargetItem.orbitObjectRef.TargetGuid != itemGuid) return;
            
            // e.g. with DifferentiateOnType on and TriggerOnPerkAddition off, a Perk unlock gives
            // false and a Recycle unlock true.
            var check = !DifferentiateOnType ||
                        CheckUnlockType(unlockType);
            
            CheckState(check);
        }

        /// <summary>
        /// True when the unlock is of the kind the toggle picks: a perk or a recycled item.
        /// </summary>
        public bool CheckUnlockType(FabricatorModule.ItemUnlockType unlockType) =>
            unlockType == (TriggerOnPerkAddition ? FabricatorModule.ItemUnlockType.Perk : FabricatorModule.ItemUnlockType.Recycle);
    }
}
