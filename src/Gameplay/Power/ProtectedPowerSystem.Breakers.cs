using System;
using UnityEngine;

namespace Gameplay.Power
{
    public partial class ProtectedPowerSystem
    {
        /// <summary>
        /// Maps the overload to the power cap modifier of the logic and of the minimum overload.
        /// </summary>
        [SerializeField] public OverloadCurve MinOverloadValLogic = new OverloadCurve();
        [SerializeField] public OverloadCurve MinOverloadVal = new OverloadCurve();

        /// <summary>
        /// Multiplies the break time by how long breakers have been overworked; indexed by
        /// BreakerOverTimeStatus.
        /// </summary>
        [SerializeField] public float[] PowerBreakerOverTimeStatusMultipliers = { 1f };

        [NonSerialized]
        public int BreakerOverTimeStatus;

        /// <summary>
        /// Extra heat per second put on switched-on breakers while the system overloads.
        /// </summary>
        [NonSerialized]
        public float BreakerOverTime;

        /// <summary>
        /// How many random draws the system has made; the next draw's index.
        /// </summary>
        [NonSerialized]
        public int randomIndex;

        /// <summary>
        /// The system's temperature: the average of its breakers' temperatures, 0 without breakers.
        /// </summary>
        public float TotalTemp()
        {
            if (Breakers.Count == 0)
            {
                return 0f;
            }
            float total = 0f;
            foreach (PowerBreaker breaker in Breakers)
            {
                total += breaker.Temperature;
            }
            return total / Breakers.Count;
        }

        /// <summary>
        /// How many of the breakers are flipped off.
        /// </summary>
        public int FlippedOffCount() => GetInactiveBreakers();

        /// <summary>
        /// A breaker was switched. Each power system under this one runs while a switched-on
        /// breaker carries its PowerType: switching on starts the systems now carried, switching
        /// off stops only those no other switched-on breaker carries.
        /// </summary>
        public void UpdateChildPowerState(bool isOn)
        {
            foreach (var child in GetComponentsInChildren<PowerSystem>())
            {
                if (child == this)
                {
                    continue;
                }
                bool carried = Breakers.Exists(breaker => breaker.isOn && breaker.Powers.Contains(child.PowerType));
                if (carried == isOn && child.IsOn.Get() != isOn)
                {
                    child.UpdatePowerState(isOn);
                }
            }
        }
    }
}
