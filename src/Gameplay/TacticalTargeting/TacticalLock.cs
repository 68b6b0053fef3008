/*
 * Locks the ship's target lock onto an orbit object reported by a scan while the marker under UI
 * focus can be locked. Starting the ability subscribes to ShipScanner.ScanChanged and
 * UiRaycast.OnFocusedItem and pushes StopAbility as the back action. OnFocusedItem records the
 * focused marker, and Update clears it whenever CanLock rejects it. ScanChanged locks the scanned
 * object and stops the ability. Performing the input action also stops it. ScanChanged is
 * unsubscribed on stop, but OnFocusedItem only on destroy.
 */
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.TargetLocking;
using SYSALIN.Space;
using Gameplay.TacticalTargeting;
using UI.ObjectMarker;
using UnityEngine;
using UnityEngine.InputSystem;
using Opsive.UltimateCharacterController.Character.Abilities;
using ObjectMarkerData = UI.ObjectMarker.ObjectMarkerData;

namespace Gameplay.TacticalTargeting {
    public class TacticalLock : InputActionAbility, IRequiresActivationSource {
        
        /// <summary>
        /// A set of affiliation flags. Markers whose affiliation is in this set lock without a key
        /// press, because CanLock tests it with HasFlag.
        /// </summary>
        public ObjectMarkerData.EAffiliation lockingTargets;
        public TargetLockComponent targetLockComponent;
        public SYSALIN.Ship.Modules.Helm helm;

        public IAbilityActivator AbilityActivator { get; set; }
        
        public OrbitObjectMarker lookedMarker;

        public override void AbilityStarted() {
            ShipScanner.ScanChanged += ScanChanged;
            UiRaycast.OnFocusedItem += OnFocusedItem;
            BackButtonBuilder.Push(StopAbility);
            base.AbilityStarted();
        }
        
        public void ScanChanged(OrbitObject obj) {
            // The check uses the focused marker, but the lock is set on obj from the scanner.
            if ( !CanLock(lookedMarker) ) return;
            if ( obj == null ) return;
            targetLockComponent.TrySetTargetLock(obj);
            StopAbility();
        }

        public void OnFocusedItem(MarkerVE ve) {
            lookedMarker = ve.marker;
        }

        public override void ActionPerformed(InputAction.CallbackContext context) {
            base.StopAbility();
        }

        public override void AbilityStopped(bool force) {
            ShipScanner.ScanChanged -= ScanChanged;
            base.AbilityStopped(force);
        }

        public override void Update()
        {
            if (!CanLock(lookedMarker))
            {
                lookedMarker = null;
            }
        }

        public bool CanLock(OrbitObjectMarker data) {
            if (data == null) return false;
            // if we are not showing them, we can't lock them in
            if (data.MarkerHidden) return false;
            // if we have no master we cannot lock targets
            var masterNetwork = helm.GetMasterModuleNetwork();
            // With no master network, or one without context, nothing can be locked.
            if (masterNetwork is null || !masterNetwork.HasContext) return false;
            // If we should always lock do so always
            if (lockingTargets.HasFlag(data.Affiliation)) return true;
            // Markers of any other affiliation pass only in the frame the target lock key goes
            // down, because GetKeyDown is true for that single frame.
            if (Input.GetKeyDown(ControlSettings.Def.targetLockKey)) {
                return true;
            }
            
            return false;
        }

        public override void OnDestroy() {
            UiRaycast.OnFocusedItem -= OnFocusedItem;
            base.OnDestroy();
        }
    }
}
