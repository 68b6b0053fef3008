using System.Collections.Generic;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.Power
{
    public partial class PowerBreaker
    {
        /// <summary>
        /// How hot the breaker runs, 0 to 1; it trips above 1.
        /// </summary>
        [System.NonSerialized]
        public float Temperature;

        /// <summary>
        /// True while a tripped breaker cools back down to 0.
        /// </summary>
        [System.NonSerialized]
        public bool Cooling;

        /// <summary>
        /// The kinds of power (PowerSystem.PowerType) the breaker carries.
        /// </summary>
        [SerializeField] public List<int> Powers = new List<int>();

        /// <summary>
        /// How much power the breaker carries; it heats in proportion.
        /// </summary>
        [SerializeField] public ModifiableFloat Power = new ModifiableFloat(1f);

        /// <summary>
        /// How much power the breaker's heat costs the system per tick.
        /// </summary>
        [SerializeField] public float CoolingIncrement;

        /// <summary>
        /// Whether the breaker is switched on, as the system records it; TurnOn and TurnOff tell
        /// the breaker's listeners.
        /// </summary>
        public bool isOn
        {
            get => IsOn.Get();
            set => IsOn.currentValue = value;
        }

        /// <summary>
        /// Tells the listeners that the breaker is on.
        /// </summary>
        public void TurnOn()
        {
            IsOn.currentValue = true;
            IsOn.OnChange?.Invoke(true);
        }

        /// <summary>
        /// Tells the listeners that the breaker is off, and that it has tripped.
        /// </summary>
        public void TurnOff()
        {
            IsOn.currentValue = false;
            IsOn.OnChange?.Invoke(false);
            OnBreakerBusted?.Invoke();
        }

        /// <summary>
        /// Flips the recorded state without asking the change conditions or telling the listeners.
        /// </summary>
        public void DirtyToggle()
        {
            IsOn.currentValue = !IsOn.currentValue;
        }
    }
}
