/*
 * A dynamic value whose count is 1 while the power system's PowerState is true and 0 otherwise. It
 * listens for power state refreshes between Init and Destroy and reports each one through
 * InformValueChange.
 */
namespace Gameplay.Utilities
{
    using Code.Utilities.Attributes;
    using Gameplay.Power;
    using System;
    using UnityEngine;

    [Serializable]
    public class ModValuePowerUsage : ModDynamicScalingValue
    {
        [BoolToggleButtons("Available Power", "Overdrawn Power")]
        [SerializeField]
        public bool availablePower;

        public PowerSystem _powerSystem;

        public override void OnInitialize()
        {
            IPowerStateRefresherMultiton.InitInjectF(OnPowerStateRefresh);
        }

        /// <summary>
        /// Reports every refresh, whether or not PowerState actually changed.
        /// </summary>
        public void OnPowerStateRefresh()
        {
            InformValueChange();
        }

        public override void OnDestroy()
        {
            IPowerStateRefresherMultiton.RemoveInjectF(OnPowerStateRefresh);
        }

        public override int GetCount()
        {
            return _powerSystem.PowerState ? 1 : 0;
        }

        public override string Description()
        {
            return GetValue() + " POWER USED";
        }
    }
}
