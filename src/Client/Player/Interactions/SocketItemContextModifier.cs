/*
 * Binds to the CarryablesSocket on a GameObject and raises DataChanged when a carryable is
 * acquired or removed. While the socketed payload carries WeaponStats, it writes a weapon stat
 * summary into the costs block. The handlers are virtual so subclasses such as
 * ModSocketItemContextModifier can add work on acquire and remove.
 */
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using Gameplay.CompositeWeapons;
using Gameplay.Carryables;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class SocketItemContextModifier : ContextInfoModifier
    {
        public CarryablesSocket socket;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            // Subclasses read this field after calling base.Init, so it must be set here first.
            this.socket = go.GetComponent<CarryablesSocket>();

            // Without a socket no handlers are attached, and Modify returns at once.
            if (this.socket != null)
            {
                this.socket.OnAcquireCarryable += this.OnAcquireCarryable;
                this.socket.OnRemoveCarryable += this.OnRemoveCarryable;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnAcquireCarryable(ICarrier carrier, CarryableObject carryable, ICarrier previousCarrier)
        {
            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnRemoveCarryable(ICarrier carrier, CarryableObject carryable)
        {
            this.DataChanged?.Invoke();
        }

        /// <summary>
        /// Init does not subscribe this handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnSocketStateChange(CarryablesSocket targetSocket, SocketState socketState)
        {
            this.DataChanged?.Invoke();
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
            if (this.socket == null)
            {
                return;
            }
            var text = new StringBuilder();

            // An empty socket, a payload that is not a carryable, or a carryable without
            // WeaponStats leaves CostsBlock unchanged.
            if (this.socket.Payload is CarryableObject carryable)
            {
                if (carryable.TryGetComponent<WeaponStats>(out var weaponStats))
                {
                    // The reload line comes first, and appears only while the weapon is on
                    // cooldown.
                    if (weaponStats.IsOnCooldown)
                    {
                        text.AppendLine($"<color=red>Reloading!</color>");
                    }

                    // Damage gets one decimal, so 12.34 shows as 12.3. The ranges below have no
                    // decimals.
                    text.AppendLine($"<color=red>Damage: <b>{(weaponStats.Value * 1).ToString("0.0")}</b></color>");
                    text.AppendLine($"<color=#07dddd>Optimal range: <b>{weaponStats.OptimalRange.ToString("0")}</b></color>");
                    text.AppendLine($"<color=#007aaa>Max range: <b>{weaponStats.MaxRange.ToString("0")}</b></color>");

                    // Shown in green when the speed conditions hold and in red otherwise.
                    text.AppendLine($"{(weaponStats.SpeedConditionsFulfilled ? "<color=#00ff00>" : "<color=red>")}Optimal Speed threshold: <b>{weaponStats.BestCaseSpeed}</b></color>") ;
                    text.AppendLine($"Intercept Speed Bonus x <b>{weaponStats.InterceptSpeedBonus.ToString("0.0")}</b>");
                    text.AppendLine($"Velocity Bonus x <b>{weaponStats.TargetSpeedBonus.ToString("0.0")}</b>");

                    // Replaces any earlier cost text.
                    c.CostsBlock = text.ToString();
                }
            }
        }
    }
}
