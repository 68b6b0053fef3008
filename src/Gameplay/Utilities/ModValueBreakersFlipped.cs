/*
 * A dynamic value whose count is the number of breakers the protected power system reports as
 * flipped off. Between Init and Destroy it is subscribed to breaker updates and passes each one on
 * through InformValueChange.
 */
namespace Gameplay.Utilities
{
    using Code.Utilities.Attributes;
    using Gameplay.Power;
    using System;
    using UnityEngine;

    [Serializable]
    public class ModValueBreakersFlipped : ModDynamicScalingValue
    {
        [BoolToggleButtons("Active Breakers", "Inactive Breakers")]
        public bool ActiveBreakers;

        public ProtectedPowerSystem _protectedPowerSystem;

        public override void OnInitialize()
        {
            IPowerBreakerMultiton.InitInjectFNotNull(OnBreakerUpdate);
        }

        public override void OnDestroy()
        {
            IPowerBreakerMultiton.RemoveInjectF(OnBreakerUpdate);
        }

        /// <summary>
        /// Read on demand, so it is current whenever a listener checks again after OnBreakerUpdate.
        /// </summary>
        public override int GetCount()
        {
            return _protectedPowerSystem.FlippedOffCount();
        }

        public void OnBreakerUpdate(bool val)
        {
            InformValueChange();
        }

        public override string Description()
        {
            return GetValue() + " POWER BREAKERS FLIPPED OFF";
        }
    }
}
