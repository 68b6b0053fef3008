/*
 * Weapon event propagator that holds an iteration index; its ApplyEvent override leaves the event
 * untouched.
 */
using Gameplay.CompositeWeapons.Effects;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    public class WEPIterator
        : WeaponEventPropagator
    {
        public int iterationIndex;

        public override void ApplyEvent(WeaponEvent weaponEvent)
        {
        }
    }
}
