using System.Collections.Generic;
using Gameplay.Power;
using UnityEngine.Events;

namespace SYSALIN.Space
{
    /// <summary>
    /// What the ship info HUD reads of the ship: its powered network's breakers, its resources
    /// and its power figures.
    /// </summary>
    public partial class PlayerControlledShip
    {
        private PoweredNetwork _poweredNetwork;
        private ShipResourceController _resourceController;
        private PowerController _powerController;

        /// <summary>
        /// The ship's powered network, holding the breakers under the ship.
        /// </summary>
        public PoweredNetwork poweredNetworkId => _poweredNetwork ??= new PoweredNetwork(GetComponentsInChildren<PowerBreaker>(true));

        public ShipResourceController resourceController => _resourceController ??= new ShipResourceController();

        public PowerController powerController => _powerController ??= new PowerController();
    }

    /// <summary>
    /// The breakers of a powered network; getPowerBreakers hands the whole list on every change.
    /// </summary>
    public class PoweredNetwork
    {
        public readonly List<PowerBreaker> breakers = new List<PowerBreaker>();

        public readonly UnityEvent<List<PowerBreaker>> getPowerBreakers = new UnityEvent<List<PowerBreaker>>();

        public PoweredNetwork(IEnumerable<PowerBreaker> initial)
        {
            breakers.AddRange(initial);
        }

        /// <summary>
        /// Replaces the breaker list and hands it to the listeners.
        /// </summary>
        public void SetPowerBreakers(IEnumerable<PowerBreaker> newBreakers)
        {
            breakers.Clear();
            breakers.AddRange(newBreakers);
            getPowerBreakers.Invoke(breakers);
        }
    }

    /// <summary>
    /// An int that raises its new value when it changes, read as a plain int.
    /// </summary>
    public class ObservableInt : UnityEvent<int>
    {
        public int Value { get; private set; }

        public void Set(int value)
        {
            if (Value == value)
                return;
            Value = value;
            Invoke(value);
        }

        public static implicit operator int(ObservableInt observable) => observable != null ? observable.Value : 0;
    }

    /// <summary>
    /// The ship's stock of alloys and biomass.
    /// </summary>
    public class ShipResourceController
    {
        public readonly ObservableInt getAlloys = new ObservableInt();
        public readonly ObservableInt getBiomass = new ObservableInt();
    }

    /// <summary>
    /// The ship's power figures: generation, usage, max power and capacity (each with its change
    /// event), and the stored energy in kWh.
    /// </summary>
    public class PowerController
    {
        public readonly UnityEvent getCurrentGeneration = new UnityEvent();
        public readonly UnityEvent getCurrentUsage = new UnityEvent();
        public readonly UnityEvent getMaxPower = new UnityEvent();
        public readonly UnityEvent getCurrentCapacity = new UnityEvent();

        public event System.Action onMaxPowerChanged;
        public event System.Action onPowerGenerationChanged;
        public event System.Action onPowerUsageChanged;
        public event System.Action onPowerCapacityChanged;

        public float CurrentGeneration { get; private set; }
        public float CurrentUsage { get; private set; }
        public float MaxPower { get; private set; }
        public float CurrentCapacity { get; private set; }

        /// <summary>
        /// The stored energy and the most that can be stored.
        /// </summary>
        public float getCurrentKwh => CurrentCapacity;
        public float getMaxKwh => MaxPower;

        /// <summary>
        /// More is drawn than is generated.
        /// </summary>
        public bool isOverdrawn => CurrentUsage > CurrentGeneration;

        /// <summary>
        /// Nothing is generated and nothing is stored.
        /// </summary>
        public bool isUnpowered => CurrentGeneration <= 0f && CurrentCapacity <= 0f;

        public void SetGeneration(float value)
        {
            CurrentGeneration = value;
            getCurrentGeneration.Invoke();
            onPowerGenerationChanged?.Invoke();
        }

        public void SetUsage(float value)
        {
            CurrentUsage = value;
            getCurrentUsage.Invoke();
            onPowerUsageChanged?.Invoke();
        }

        public void SetMaxPower(float value)
        {
            MaxPower = value;
            getMaxPower.Invoke();
            onMaxPowerChanged?.Invoke();
        }

        public void SetCapacity(float value)
        {
            CurrentCapacity = value;
            getCurrentCapacity.Invoke();
            onPowerCapacityChanged?.Invoke();
        }
    }
}
