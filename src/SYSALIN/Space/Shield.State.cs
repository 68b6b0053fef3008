using System.Collections.Generic;
using Gameplay.Utilities;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The shield's hit points and delays, the ship it protects, and its reactions to its
    /// generator and restore delay changing.
    /// </summary>
    public partial class Shield
    {
        /// <summary>
        /// Hit points now, at most, and the modifiable that reports their changes.
        /// </summary>
        public float currenthp;
        public ModifiableFloat currentHPModifiable;

        /// <summary>
        /// The hit point steps of the running recharge, largest first.
        /// </summary>
        public readonly List<int> Deltas = new List<int>();

        /// <summary>
        /// Seconds the generator stays down after the shield breaks, and seconds before a
        /// recharge starts (-1: none pending).
        /// </summary>
        public int ShieldRestoreDelay { get; set; }
        public int ShieldRechargeDelay { get; set; } = -1;

        public float MaxHp { get; set; }

        /// <summary>
        /// The spacecraft this shield protects.
        /// </summary>
        public SpaceCraft parentObject => GetParentSpaceCraft();

        public float Currenthp
        {
            get => currenthp;
            set
            {
                var previous = currenthp;
                currenthp = Mathf.Clamp(value, 0f, Mathf.Max(MaxHp, 0f));
                if (!Mathf.Approximately(previous, currenthp))
                {
                    SetShieldState();
                }
            }
        }

        public float MaxShieldHp => MaxHp;

        public float GetMaxHealth()
        {
            return MaxHp;
        }

        /// <summary>
        /// Brings the shield's state in line with its hit points: up while it has any, broken at
        /// none, telling the listeners when that changes.
        /// </summary>
        public void SetShieldState()
        {
            var broken = currenthp <= 0f;
            if (broken == isDestroyed) return;
            isDestroyed = broken;
            if (broken)
            {
                OnShieldDestroyed?.Invoke();
            }
            else
            {
                OnShieldGenerated?.Invoke();
            }
        }

        /// <summary>
        /// The generator was switched: on starts a recharge, off starts the reboot countdown.
        /// </summary>
        public void OnShieldGenerateToggled()
        {
            if (ShieldGenerationEnabled != null && ShieldGenerationEnabled.Value > 0)
            {
                GenerateShield();
            }
            else
            {
                StartShieldReboot();
            }
        }

        /// <summary>
        /// The current HP stat changed: hands its old and new value to OnHitPointsChanged.
        /// </summary>
        public void OnCurrentHPChanged()
        {
            if (currentHPModifiable != null)
            {
                OnHitPointsChanged(Currenthp, currentHPModifiable.Value);
            }
        }

        public void OnRestoreDelayChanged()
        {
            if (shieldRestoreDelay != null)
            {
                ShieldRestoreDelay = (int)shieldRestoreDelay.Value;
            }
        }
    }
}
