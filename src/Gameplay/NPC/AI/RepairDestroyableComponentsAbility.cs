using SYSALIN.Space;
using Gameplay.Damage;
using Gameplay.Tags;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// An NpcAbility that repairs destroyable components that reach it.
    /// </summary>
    [Serializable]
    public class RepairDestroyableComponentsAbility : BaseDurationAbility
    {
        /// <summary>
        /// Destroyable components to be repaired.
        /// </summary>
        public List<DestroyableComponent> Destroyables;
        /// <summary>
        /// How much health the destroyables will repair themselves of.
        /// </summary>
        public int HpPercentPerCast;
        /// <summary>
        /// Invoked when destroyables are repaired.
        /// </summary>
        public Action<List<DestroyableComponent>> DestroyablesRepaired;
        /// <inheritdoc cref="BaseDurationAbility.OnAbilityStarted"/>
        public override void OnAbilityStarted()
        {
            base.OnAbilityStarted();
            identity.TryGetObserverIdentity(out ObserverIdentity requestingIdentity);
            // A copy is iterated so that null or unspawned entries can be removed from the list
            // during the loop.
            foreach (DestroyableComponent destroyable in new List<DestroyableComponent>(Destroyables))
            {
                if (destroyable == null || destroyable.PrefabInstance == null)
                {
                    Destroyables.Remove(destroyable);
                    continue;
                }
                // Only components whose orbit object shares this NPC's identity are repaired,
                // through an event-bus request.
                if (destroyable.GetComponent<OrbitObject>().Identity == identity)
                {
                    DestroyableComponentRepairInfo repairInfo = new DestroyableComponentRepairInfo(destroyable, HpPercentPerCast, requestingIdentity);
                    EventBus<DestroyableComponentRepairInfo>.Publish(repairInfo);
                }
            }
            // The event receives the list after pruning, including components skipped by the
            // identity check.
            DestroyablesRepaired?.Invoke(Destroyables);
        }
    }
}
