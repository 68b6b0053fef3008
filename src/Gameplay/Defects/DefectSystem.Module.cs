using System;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.Defects
{
    /// <summary>
    /// What the module that owns the defect system reads and tells it: whether it can boot, its
    /// durability, its power state, and whether the defects' modifiers take effect.
    /// </summary>
    public partial class DefectSystem
    {
        /// <summary>
        /// A durability value that never reads below zero.
        /// </summary>
        [Serializable]
        public class DurabilityValue
        {
            public float Value;

            public float Result()
            {
                return Mathf.Max(0f, Value);
            }
        }

        /// <summary>
        /// Switches whether the defects' modifiers take effect on the module.
        /// </summary>
        public class EffectorSwitch
        {
            private bool _isEffectorEnabled = true;

            public event Action<bool> EffectorEnabledChanged;

            public bool IsEffectorEnabled
            {
                get => _isEffectorEnabled;
                set
                {
                    if (_isEffectorEnabled == value)
                    {
                        return;
                    }

                    _isEffectorEnabled = value;
                    EffectorEnabledChanged?.Invoke(value);
                }
            }
        }

        public DurabilityValue Durability = new DurabilityValue();

        public readonly EffectorSwitch ModifierUser = new EffectorSwitch();

        /// <summary>
        /// The module's power state as last told.
        /// </summary>
        public bool IsPowered { get; private set; }

        public bool IsRegistered { get; private set; }

        /// <summary>
        /// Raised with the power state when a told change asks for it.
        /// </summary>
        public event Action<bool> PowerStateChanged;

        /// <summary>
        /// A module with an active defect cannot boot up.
        /// </summary>
        public bool CanBootUp => ActiveDefectAmount == 0;

        /// <summary>
        /// Registers the defects with the damage controller on the room's master client; with
        /// onlyOnServer, other clients do nothing.
        /// </summary>
        public void ServerRegisterDefect(bool onlyOnServer = false)
        {
            if (onlyOnServer && !PhotonNetwork.IsMasterClient)
            {
                return;
            }

            Register();
        }

        /// <summary>
        /// Registers the defects on a client that is not the master; with onlyOnClient, the master
        /// does nothing.
        /// </summary>
        public void ClientRegisterDefect(bool onlyOnClient = false)
        {
            if (onlyOnClient && PhotonNetwork.IsMasterClient)
            {
                return;
            }

            Register();
        }

        public void OnPowerStateChanged(bool isPowered, bool notify)
        {
            IsPowered = isPowered;
            if (notify)
            {
                PowerStateChanged?.Invoke(isPowered);
            }
        }

        private void Register()
        {
            if (IsRegistered)
            {
                return;
            }

            IsRegistered = true;
            if (defectDamageController != null)
            {
                defectDamageController.RegisterSystem(this);
            }
        }
    }
}
