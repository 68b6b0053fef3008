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
        public SpaceCraft parentObject => _orbitObject as SpaceCraft;

        public float Currenthp
        {
            get => currenthp;
            set
            {
                var previous = currenthp;
                currenthp = Mathf.Max(value, 0f);
                if (MaxHp > 0f)
                    currenthp = Mathf.Min(currenthp, MaxHp);
                // The component's hit points are the shield's, so hits land on what is left of it.
                _hitPoints = currenthp;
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
        /// none once its stats gave it a maximum, telling the listeners when that changes.
        /// </summary>
        public void SetShieldState()
        {
            var broken = currenthp <= 0f && MaxHp > 0f;
            if (broken == isDestroyed) return;
            isDestroyed = broken;
            if (broken)
            {
                OnShieldDestroyed?.Invoke();
                StartShieldReboot();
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

        /// <summary>
        /// Joins the shield to its generator switch, invulnerability and restore delay stats, and
        /// to the hits on the component; the listeners <see cref="UnregisterStats"/> removes.
        /// </summary>
        public void RegisterShieldListeners()
        {
            UnregisterStats();
            ShieldGenerationEnabled ??= new ModifiableInt(0);
            Invulnerability ??= new ModifiableInt(0);
            ShieldGenerationEnabled.OnValueChanged.AddListener(OnShieldGenerateToggled);
            Invulnerability.OnValueChanged.AddListener(OnInvulnerabilityChanged);
            shieldRestoreDelay?.OnValueChanged.AddListener(OnRestoreDelayChanged);
            HitPointsChanged -= OnComponentHitPointsChanged;
            HitPointsChanged += OnComponentHitPointsChanged;
            OnHit -= ShipHit;
            OnHit += ShipHit;
        }

        public void OnComponentHitPointsChanged(float hitPoints, float maxHitPoints)
        {
            OnHitPointsChanged(Currenthp, hitPoints);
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
