/*
 * Relays the spawn positions a SpawnReinforcementsAbility settles on when it activates to
 * OnStartChannelEffect, so a channel effect can start at those points. The list is passed on
 * unchanged, whether it was computed locally or received over the network.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.NPC.AI
{
    public class SpawnReinforcementsNpcAbilityFX : ToggleableNpcAbilityFX<SpawnReinforcementsAbility>
    {
        public UnityEvent<List<Vector3>> OnStartChannelEffect;
        public override void SubscribeToAbility()
        {
            Ability.OnSpawnPositionsDetermined += StartChannelEffect;
        }
        public override void UnsubscribeToAbility()
        {
            Ability.OnSpawnPositionsDetermined -= StartChannelEffect;
        }
        public void StartChannelEffect(List<Vector3> spawnPositions)
        {
            OnStartChannelEffect.Invoke(spawnPositions);
        }
    }
}
