/*
 * Relays each shot an ActiveShootProjectilesAbility fires to the OnShotFired UnityEvent with its
 * position, binding through the base class's per-ability Ability property.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.NPC.AI
{
    public class ShootProjectilesNpcAbilityFX : ToggleableNpcAbilityFX<ActiveShootProjectilesAbility>
    {
        public UnityEvent<Vector3> OnShotFired;
        public override void SubscribeToAbility()
        {
            Ability.OnShotFired += ShotFired;
        }

        public override void UnsubscribeToAbility()
        {
            Ability.OnShotFired -= ShotFired;
        }
        public void ShotFired(Vector3 position)
        {
            OnShotFired.Invoke(position);
        }
    }
}
