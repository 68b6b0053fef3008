using System;
using Gameplay.Damage;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// An asteroid: an orbit object that takes damage described by the caller.
    /// </summary>
    public partial class Asteroid : OrbitObject
    {
        /// <summary>
        /// What a hit on the asteroid does: how much damage, of which type.
        /// </summary>
        public class DamageParameters
        {
            public float Amount;
            public DamageType DamageType;
        }

        /// <summary>
        /// Lets the caller fill in the hit, then applies it at the asteroid's centre.
        /// </summary>
        public void TakeDamage(Action<DamageParameters> describe)
        {
            var parameters = new DamageParameters();
            describe?.Invoke(parameters);
            if (parameters.Amount <= 0f)
            {
                return;
            }
            ApplyHitDamage(parameters.Amount, null, parameters.DamageType, Position, Quaternion.identity);
        }
    }
}
