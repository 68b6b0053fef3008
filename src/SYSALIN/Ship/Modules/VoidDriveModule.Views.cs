using System;
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Network;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The void drive as its displays, missions and status events see it: each engine's
    /// charging as it changes, the charge, the sync state, the silent modes that hush it, and
    /// whether it was used a short while ago.
    /// </summary>
    public partial class VoidDriveModule
    {
        /// <summary>
        /// How long after a jump starts the drive counts as used recently, in seconds.
        /// </summary>
        public float usedRecentlySeconds = 10f;

        [NonSerialized]
        private float _lastUsedTime = float.NegativeInfinity;

        [NonSerialized]
        private bool _chargeRelayed;

        [NonSerialized]
        private float _lastRelayedCharge;

        [NonSerialized]
        private readonly HashSet<SilentMode> _silentModes = new HashSet<SilentMode>();

        private Action<float> _chargeChanged;
        private Action<VoidDriveModule, ActivationSyncState> _impulseSyncStateChanged;

        /// <summary>
        /// Raised with the drive, the engine's index and whether it now charges.
        /// </summary>
        public event Action<VoidDriveModule, int, bool> EngineActivationChanged;

        /// <summary>
        /// Raised with the drive's charge, from 0 to 1, each time it changes.
        /// </summary>
        public event Action<float> OnChargeChanged
        {
            add
            {
                RelayCharge();
                _chargeChanged += value;
            }
            remove => _chargeChanged -= value;
        }

        /// <summary>
        /// Raised with the drive's sync state, and with an engine's start, stop and full charge;
        /// LastChangedEngineIndex then names the engine.
        /// </summary>
        public event Action<VoidDriveModule, ActivationSyncState> OnImpulseSyncStateChanged
        {
            add
            {
                RelayCharge();
                if (_impulseSyncStateChanged == null)
                {
                    onSyncStateChanged ??= new UnityEvent<ActivationSyncState>();
                    onSyncStateChanged.AddListener(RelaySyncState);
                }

                _impulseSyncStateChanged += value;
            }
            remove
            {
                _impulseSyncStateChanged -= value;
                if (_impulseSyncStateChanged == null)
                {
                    onSyncStateChanged?.RemoveListener(RelaySyncState);
                }
            }
        }

        /// <summary>
        /// The engine whose charging changed last; -1 before any.
        /// </summary>
        public int LastChangedEngineIndex { get; private set; } = -1;

        public bool IsBothEnginesFullyCharged => AllEnginesCharged();

        /// <summary>
        /// How fast the charge levers charge the drive.
        /// </summary>
        public float ChargeLeverRate => jumpChargeSpeed != null ? jumpChargeSpeed.value : 0f;

        public IEnumerable<VoidDriveEnginePart> Parts => Engines ?? Array.Empty<VoidDriveEnginePart>();

        /// <summary>
        /// Whether the helm flies the ship now.
        /// </summary>
        public bool FlightHelmEnabled => helm != null && helm.Enabled;

        public bool UsedRecently => Time.time - _lastUsedTime < usedRecentlySeconds;

        public string NameOfEngineByIndex(int engineIndex)
        {
            if (Engines != null && engineIndex >= 0 && engineIndex < Engines.Length && Engines[engineIndex] != null)
            {
                return Engines[engineIndex].name;
            }

            return $"Engine {engineIndex + 1}";
        }

        /// <summary>
        /// Tells the handler of each change of the charge (model side).
        /// </summary>
        public void Subscribe(object owner, ModelEventBus bus, Action handler)
        {
            OnJumpChargeChanged += handler;
        }

        /// <summary>
        /// Tells the handler of each change of the charge (view side).
        /// </summary>
        public void SubscribeView(object owner, ViewEventBus bus, Action handler)
        {
            OnJumpChargeChanged += handler;
        }

        public void Subscribe(object owner, ModelEventBus bus, Action<VoidDriveModule, ActivationSyncState> handler)
        {
            OnImpulseSyncStateChanged += handler;
        }

        public void SubscribeView(object owner, ViewEventBus bus, Action<VoidDriveModule, ActivationSyncState> handler)
        {
            OnImpulseSyncStateChanged += handler;
        }

        /// <summary>
        /// A silent mode hushes the drive while it is registered.
        /// </summary>
        public void RegisterSilentMode(SilentMode silentMode)
        {
            _silentModes.Add(silentMode);
            OnSilentModeChanged(SilentModeState.Active);
            UpdateSignatureAmount();
        }

        public void UnregisterSilentMode(SilentMode silentMode)
        {
            _silentModes.Remove(silentMode);
            if (_silentModes.Count == 0)
            {
                OnSilentModeChanged(SilentModeState.Inactive);
            }

            UpdateSignatureAmount();
        }

        /// <summary>
        /// Marks the drive as used now.
        /// </summary>
        public void MarkUsed()
        {
            _lastUsedTime = Time.time;
        }

        /// <summary>
        /// Tells every listener that an engine started or stopped charging.
        /// </summary>
        public void OnEngineChargingSet(int engineIndex, bool isCharging)
        {
            RelayCharge();
            LastChangedEngineIndex = engineIndex;
            EngineActivationChanged?.Invoke(this, engineIndex, isCharging);
            SYSALIN.Game.ClientGame.Current?.ModelEventBus?.OnImpulseDriveEngineStateChanged?.Publish(this, engineIndex, isCharging);

            if (isCharging)
            {
                RaiseEngineStartCharging(engineIndex);
                _impulseSyncStateChanged?.Invoke(this, ActivationSyncState.EngineStartedCharging);
            }
            else
            {
                OnEngineStopCharging?.Invoke(engineIndex);
                _impulseSyncStateChanged?.Invoke(this, ActivationSyncState.EngineStopCharging);
            }
        }

        private void RelaySyncState(ActivationSyncState state)
        {
            _impulseSyncStateChanged?.Invoke(this, state);
        }

        /// <summary>
        /// Follows the charge once: passes it on, and when it becomes full tells that each
        /// charging engine is fully charged.
        /// </summary>
        private void RelayCharge()
        {
            if (_chargeRelayed)
            {
                return;
            }

            _chargeRelayed = true;
            _lastRelayedCharge = JumpCharge;
            OnJumpChargeChanged += ChargeChangedRelay;
        }

        private void ChargeChangedRelay()
        {
            var charge = JumpCharge;
            var becameFull = charge >= 1f && _lastRelayedCharge < 1f;
            _lastRelayedCharge = charge;
            _chargeChanged?.Invoke(charge);

            if (!becameFull || Engines == null)
            {
                return;
            }

            for (int i = 0; i < Engines.Length; i++)
            {
                if (Engines[i] != null && Engines[i].IsCharging)
                {
                    LastChangedEngineIndex = i;
                    RaiseEngineFullyCharged(i);
                    _impulseSyncStateChanged?.Invoke(this, ActivationSyncState.EngineFullyCharged);
                }
            }
        }
    }
}
