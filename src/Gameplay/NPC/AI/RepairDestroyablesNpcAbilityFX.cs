/*
 * Relays a repair ability's DestroyablesRepaired callback to a UnityEvent. It passes on the list
 * the ability reports after its start step, which holds all of its remaining destroyables, not
 * only those that were sent repair requests.
 */
using SYSALIN.Space;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.NPC.AI
{
    public class RepairDestroyablesNpcAbilityFX : ToggleableNpcAbilityFX<RepairDestroyableComponentsAbility>
    {
        public UnityEvent<List<DestroyableComponent>> OnDestroyableComponentsRepaired;
        public override void SubscribeToAbility()
        {
            Ability.DestroyablesRepaired += DestroyablesRepaired;
        }

        public override void UnsubscribeToAbility()
        {
            Ability.DestroyablesRepaired -= DestroyablesRepaired;
        }
        public void DestroyablesRepaired(List<DestroyableComponent> destroyableComponents)
        {
            OnDestroyableComponentsRepaired.Invoke(destroyableComponents);
        }
    }
}
