using System;
using UnityEngine;

namespace Gameplay.Damage
{
    /// <summary>
    /// What a weapon unit's hit deals: how far it can be fired, how its hit reaches, and the
    /// damage effects it applies.
    /// </summary>
    [Serializable]
    public class DamagePayload
    {
        /// <summary>
        /// How far the unit can reach its target; unlimited unless set.
        /// </summary>
        public float MaxRange = Mathf.Infinity;
        public ImpactRangeType RangeType = ImpactRangeType.SingleTarget;
        public DamageEffect[] DamageEffectTypes = new DamageEffect[0];
    }

    /// <summary>
    /// One damage effect of a payload: its damage type and, for an area hit, its radius.
    /// </summary>
    [Serializable]
    public class DamageEffect
    {
        public DamageType DamageType;
        public float Radius;
    }
}
