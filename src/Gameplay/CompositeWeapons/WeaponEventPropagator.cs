/*
 * Base for weapon event nodes: each holds a list of connected propagators, and ApplyEvent does
 * nothing unless overridden.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    public abstract class WeaponEventPropagator
    {
        public List<WeaponEventPropagator> ConnectedPropagators;

        public virtual void ApplyEvent(WeaponEvent weaponEvent)
        {
        }
    }
}
