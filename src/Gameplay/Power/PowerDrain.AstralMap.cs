using System;

namespace Gameplay.Power
{
    /// <summary>
    /// A part that consumes power.
    /// </summary>
    public interface IPowerConsumer
    {
    }

    /// <summary>
    /// The power consumption events of a drain.
    /// </summary>
    public class PowerConsumeEvents
    {
        /// <summary>
        /// Raised with the consumer, its base demand, its demand with batteries, the requested
        /// power and the power left before the overflow threshold.
        /// </summary>
        public event Action<IPowerConsumer, float, float, float, float> OnPowerFluctuate;

        public void Fluctuate(IPowerConsumer who, float baseDemand, float demandModifiedByBattery, float requestedPower, float willOverflowThreshold)
        {
            OnPowerFluctuate?.Invoke(who, baseDemand, demandModifiedByBattery, requestedPower, willOverflowThreshold);
        }
    }

    /// <summary>
    /// What acts for a drain in the power system: its consumption events.
    /// </summary>
    public class PowerAgent
    {
        public readonly PowerConsumeEvents PowerConsumeEvents = new PowerConsumeEvents();
    }

    /// <summary>
    /// The interdiction risk that power use draws while the ship is in a sector.
    /// </summary>
    public static class PowerConsumption
    {
        /// <summary>
        /// The current interdiction risk, 0 to 1.
        /// </summary>
        public static float InterdictionRisk;

        /// <summary>
        /// A fluctuation that stays under the overflow threshold clears the risk; one over it
        /// sets the risk to the share of the requested power above the base demand.
        /// </summary>
        public static void ResetInterdictionRisk(IPowerConsumer who, float willOverflowThreshold, float baseDemand, float requestedPower)
        {
            InterdictionRisk = willOverflowThreshold >= 0 || requestedPower <= 0
                ? 0f
                : UnityEngine.Mathf.Clamp01((requestedPower - baseDemand) / requestedPower);
        }
    }

    public partial class PowerDrain : IPowerConsumer
    {
        [NonSerialized]
        public readonly PowerAgent _agent = new PowerAgent();

        /// <summary>
        /// Raised with the new state whenever the drain is switched on or off.
        /// </summary>
        public event Action<bool> OnToggle
        {
            add => PowerStateChanged += value;
            remove => PowerStateChanged -= value;
        }
    }
}
