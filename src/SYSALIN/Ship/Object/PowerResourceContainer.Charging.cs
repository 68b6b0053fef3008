using Gameplay.Power;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Object
{
    public partial class PowerResourceContainer
    {
        /// <summary>
        /// The power this container was made from; null for one placed in a scene.
        /// </summary>
        [System.NonSerialized] public PowerResource PowerResource;

        /// <summary>
        /// The recharge rate a charger may add for this battery.
        /// </summary>
        [SerializeField] public float PowerResourceRechargeRateCap;

        public PowerResourceContainer()
        {
        }

        /// <summary>
        /// A container for a carried battery's power, ready to recharge (no Awake runs for it).
        /// </summary>
        public PowerResourceContainer(PowerResource powerResource)
        {
            PowerResource = powerResource;
            BatteryRechargeAmount = new ModifiableFloat(100);
            BatteryRechargeStarted = new UnityEvent<PowerResourceContainer>();
            BatteryRechargeEnded = new UnityEvent<PowerResourceContainer>();
        }

        /// <summary>
        /// True while the recharge runs.
        /// </summary>
        private bool IsRecharging => _repeatEventHandle != null;

        /// <summary>
        /// Starts or stops the recharge; asking for the state it is already in does nothing.
        /// </summary>
        public void SetRechargeStatus(bool recharging)
        {
            if (recharging == IsRecharging)
            {
                return;
            }
            if (recharging)
            {
                BeginRecharge(null);
            }
            else
            {
                StopRecharge(null);
            }
        }

        public void AddRechargeRateMod(StatMod mod)
        {
            ApplyMod(mod);
        }

        public void RemoveRechargeRateMod(StatMod mod)
        {
            RemoveMod(mod);
        }
    }
}
