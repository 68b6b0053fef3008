using System;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's jetpack as the HUD reads it: whether one is worn, how full its tank is, and a
    /// notice when either changes.
    /// </summary>
    public class PlayerJetpackState
    {
        /// <summary>
        /// Listeners of a jetpack change: the player and whether it now has a jetpack.
        /// </summary>
        public class StateChangeEvent
        {
            public event Action<Player, bool> Changed;

            public void SubscribeToAction(Action<Player, bool> action) => Changed += action;

            public void UnsubscribeToAction(Action<Player, bool> action) => Changed -= action;

            public void Invoke(Player player, bool hasJetpack) => Changed?.Invoke(player, hasJetpack);
        }

        public readonly Player owner;
        public readonly StateChangeEvent OnStateChange = new StateChangeEvent();

        /// <summary>
        /// Fuel left in the tank, from 0 to the player's jetpack capacity.
        /// </summary>
        public float Fuel;

        public PlayerJetpackState(Player owner)
        {
            this.owner = owner;
            Fuel = Capacity;
        }

        public bool HasJetpack => owner.HasJetpack;

        public float Capacity => owner.JetpackOxygen != null ? owner.JetpackOxygen.Value : 0f;

        /// <summary>
        /// The tank's fill from 0 to 1; an empty or missing tank gives 0.
        /// </summary>
        public float OverallFuelPercent => Capacity > 0f ? Mathf.Clamp01(Fuel / Capacity) : 0f;

        /// <summary>
        /// Sets the fuel left and tells the listeners.
        /// </summary>
        public void SetFuel(float fuel)
        {
            Fuel = Mathf.Clamp(fuel, 0f, Capacity);
            OnStateChange.Invoke(owner, HasJetpack);
        }
    }
}
