/*
 * Reports power events on the local player ship's power system. Setup branches on triggerEvent:
 * OnPowerShutdown watches power draw changes, the two breaker-trip modes register on the ship's
 * ProtectedPowerSystem, and the remaining values subscribe nothing. OnDisable removes both kinds
 * of subscription. PlayerShip reads LocalPlayerShip afresh on each use, so Setup and OnDisable
 * both need it set.
 */
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Space;
using Gameplay.Power;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class PowerBreakerEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public TriggerEvent triggerEvent;
        public ProtectedPowerSystem _protectedPowerSystem;
        /// <summary>
        /// Holds which side of full drain the next report waits for; Setup starts it at true.
        /// </summary>
        public bool _lastPowerState;

        public static PlayerControlledShip PlayerShip => PlayerControlledShip.LocalPlayerShip;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            if (triggerEvent is TriggerEvent.OnPowerShutdown)
            {
                PlayerShip.ControlledPowerSystem.OnPowerDrawsChanged += OnPowerDrainChanged;
                _lastPowerState = true;
                return;
            }
            
            // PowerOverloadBegun and PowerBackToNormal end here without subscribing.
            if (triggerEvent is not (TriggerEvent.LastPowerBreakerTripped or TriggerEvent.PowerBreakerTripped)) return;
            
            _protectedPowerSystem = PlayerShip.ControlledPowerSystem.GetPowerTypeSystem<ProtectedPowerSystem>();
            
            // Without a ProtectedPowerSystem nothing is registered, and the null check in
            // OnDisable skips removal.
            if (_protectedPowerSystem is null) return;

            if (triggerEvent is TriggerEvent.PowerBreakerTripped)
                _protectedPowerSystem.OnSystemForcedShutdown?.AddListener(SystemForcedShutdown);
            if (triggerEvent is TriggerEvent.LastPowerBreakerTripped)
                _protectedPowerSystem.OnLastBreakerTrip(SystemForcedShutdown);
            // Registered in both trip modes, so a breaker flipped down also checks CheckTrue.
            _protectedPowerSystem.OnBreakerFlipDown?.AddListener(BreakerFlipDown);
        }

        public void BreakerFlipDown()
        {
            CheckState(CheckResult.CheckTrue);
        }
        public void SystemForcedShutdown()
        {
            CheckState(CheckResult.CheckTrue);
        }

        public override void OnDisable()
        {
            _protectedPowerSystem?.RemoveListeners();
            
            if (triggerEvent is TriggerEvent.OnPowerShutdown)
                PlayerShip.ControlledPowerSystem.OnPowerDrawsChanged -= OnPowerDrainChanged;
        }

        public void OnPowerDrainChanged()
        {
            // e.g. with the flag true, drain reaching 1 checks and flips it to false; later
            // updates at 1 return early until drain leaves 1, which checks again and flips it
            // back.
            if (Mathf.Approximately(PlayerShip.ControlledPowerSystem.PowerDrainPercentage, 1f) != _lastPowerState) return;
            
            CheckState(CheckResult.CheckTrue);
            _lastPowerState = !_lastPowerState;
        }

        public enum TriggerEvent : byte
        {
            PowerOverloadBegun,
            PowerBackToNormal,
            PowerBreakerTripped,
            LastPowerBreakerTripped,
            OnPowerShutdown
        }
    }
}
