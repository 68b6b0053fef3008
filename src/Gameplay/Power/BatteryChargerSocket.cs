/*
 * Turns a carryables socket into a battery charger. When a battery is placed, its power container
 * is tracked, given a recharge-rate mod built from its cap, and set to recharge if the power drain
 * is enabled; removing the battery undoes all three. Start must run before any battery arrives,
 * since it creates the list and hooks the socket's acquire and remove events. Changes in the
 * drain's on state are passed to every connected battery.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using Gameplay.Carryables;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.Power
{
    public class BatteryChargerSocket : CarryablesSocket, IPowerDrainUser
    {
        public PowerDrain PowerDrain { get => this._powerDrain; set => this._powerDrain = value; }

        [SerializeField]                           public PowerDrain       _powerDrain = default;
        [SerializeField]                           public UnityEvent       onModApplied;
        public                                     ModifiableFloat         BatteryRechargeRate;
        public StatMod                             _rechargeMod;
        public List<PowerResourceContainer>        _connectedBatteries;
        /// <summary>
        /// Keeps the mod added for each container, so removal takes off exactly that battery's mod
        /// even after later batteries have replaced _rechargeMod.
        /// </summary>
        private readonly Dictionary<PowerResourceContainer, StatMod> _batteryMods = new Dictionary<PowerResourceContainer, StatMod>();
        public bool IsPowered { get { return PowerDrain.Amount <= 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
            // Capacity 2 only sizes the list at first; it grows past two.
            this._connectedBatteries = new List<PowerResourceContainer>(2);
            this.OnAcquireCarryable += this.OnCarryableAcquired;
            this.OnRemoveCarryable += this.OnCarryableRemoved;
            this._powerDrain.onIsOnStateChanged.AddListener(this.OnChange);
            if (this._powerDrain.IsEnabled)
            {
                this.OnChange(this._powerDrain.IsEnabled);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChange(bool isOn)
        {
            // Each connected battery recharges exactly while the drain is on.
            foreach (PowerResourceContainer battery in this._connectedBatteries)
            {
                battery.SetRechargeStatus(isOn);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCarryableRemoved(Carryables.ICarrier arg1, CarryableObject arg2)
        {
            // Carryables without a CarryableBattery are ignored.
            var battery = arg2.GetComponent<CarryableBattery>();
            if (battery == null)
            {
                return;
            }

            // Only containers added by OnCarryableAcquired are handled: recharging is switched off
            // and the matching mod is removed.
            if (this._connectedBatteries.Contains(battery?.PowerResourceContainer))
            {
                this._connectedBatteries.Remove(battery?.PowerResourceContainer);
                battery?.PowerResourceContainer.SetRechargeStatus(false);
                // Removes the mod that was added for this battery.
                StatMod batteryMod;
                if (this._batteryMods.TryGetValue(battery.PowerResourceContainer, out batteryMod))
                {
                    this._batteryMods.Remove(battery.PowerResourceContainer);
                    battery.PowerResourceContainer.RemoveRechargeRateMod(batteryMod);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCarryableAcquired(ICarrier arg1, CarryableObject arg2, ICarrier arg3)
        {
            var battery = arg2.GetComponent<CarryableBattery>();

            if (battery == null)
            {
                return;
            }

            if (battery.PowerResourceContainer == null)
            {
                // A battery without a container gets one from its PowerResource, so the list and
                // the mod map have a key.
                battery.PowerResourceContainer = new PowerResourceContainer(battery.PowerResource);
            }

            this._connectedBatteries.Add(battery.PowerResourceContainer);
            // _rechargeMod holds the latest mod; each battery's own mod is kept in _batteryMods.
            this._rechargeMod = this.BatteryRechargeRate.AddMod(battery.PowerResourceContainer.PowerResourceRechargeRateCap);
            // A container acquired again before removal is listed twice, and its map entry is
            // replaced by the newer mod.
            this._batteryMods[battery.PowerResourceContainer] = this._rechargeMod;
            battery.PowerResourceContainer?.AddRechargeRateMod(this._rechargeMod);

            // A battery placed while the drain is off waits for OnChange to start recharging.
            if (this._powerDrain.IsEnabled)
            {
                battery.PowerResourceContainer.SetRechargeStatus(true);
            }
        }
    }
}
