/*
 * Runs a timed scan of the orbit object marker under UI focus, as long as the helm's current
 * master network has context. Starting the ability subscribes to focus changes, pushes PerformBack
 * as the back action and raises OnAbilityStarted. Performing the input action starts a scan of
 * lookedMarker if CanScan accepts it: it sets scanTarget and scanFinishTime and starts a looping
 * FMOD event. Update scans the target's object and plays the success sound once ScanDone holds.
 * Canceling the action calls PerformBack if the scan is done, and Reset otherwise. The fields
 * scanning, scanTarget, scanFinishTime and lookedMarker carry the scan state between these calls.
 */
using SYSALIN.Ship;
using SYSALIN.Ship.Scanning;
using SYSALIN.Space;
using FMODUnity;
using UI.ObjectMarker;
using UnityEngine;
using UnityEngine.InputSystem;
using FMOD.Studio;
using Opsive.UltimateCharacterController.Character.Abilities;
using System;

namespace Gameplay.TacticalTargeting {
    public partial class TacticalScan : InputActionAbility, IRequiresActivationSource {
        
        public ScanComponent scanComponent;
        public bool success;

        public OrbitObjectMarker lookedMarker;
        public OrbitObjectMarker scanTarget;

        public SYSALIN.Ship.Modules.Helm helm;

        public IAbilityActivator AbilityActivator { get; set; }
        
        public bool scanning;
        public float scanFinishTime = 0;
        public const float DEFAULT_SCAN_TIME = 2.5f;

        /// <summary>
        /// The string path field marked with EventRef(MigrateTo) migrates into
        /// ScanningLoopReference; the code plays only the EventReference.
        /// </summary>
        [EventRef(MigrateTo = "ScanningLoopReference")]
        public string ScanningLoopRef;
        public EventReference ScanningLoopReference;
        [EventRef(MigrateTo = "ScanSuccesReference")]
        public string ScanSuccesRef;
        public EventReference ScanSuccesReference;

        /// <summary>
        /// Holds the looping instance created each time a scan starts.
        /// </summary>
        public EventInstance loop;

        public float ScanAbilityTime;

        public Action<TacticalScan> OnAbilityStarted;

        public override void AbilityStarted() {
            helm.GetCurrentMasterHelm(out var network);
            // Returning before base.AbilityStarted means the input action listeners are never
            // registered for this start.
            if (network is null || !network.HasContext) return; // cannot scan with out context
            UiRaycast.OnFocusedItem += OnFocusedItem;
            BackButtonBuilder.Push(PerformBack);
            OnAbilityStarted?.Invoke(this);
            base.AbilityStarted();
        }

        public void OnFocusedItem(MarkerVE ve) {
            lookedMarker = ve.marker;
        }

        public override void ActionStarted(InputAction.CallbackContext context) {
            LastInputAction = context.action.ActionMapToReference();
        }

        public override void ActionPerformed(InputAction.CallbackContext context) {
            // A scan that is running and still valid ignores repeated performs. An invalidated
            // scan is reset and retried on the marker now in focus.
            if (scanning && !ScanInvalidated()) return;
            Reset();

            if (CanScan(lookedMarker)) {
                scanTarget = lookedMarker;
                // Example: at Time.time 10 the finish time is 12.5, and ScanDone becomes true once
                // time passes 12.5.
                scanFinishTime = Time.time + DEFAULT_SCAN_TIME;
                scanning = true;
                loop = FMODUnity.RuntimeManager.CreateInstance( ScanningLoopReference );
                loop.start();
            }
            else {
                Reset();
            }
        }

        public override void ActionCanceled(InputAction.CallbackContext context)
        {
            // ScanDone also requires scanning, so releasing the action before the finish time
            // resets the scan.
            if (ScanDone()) {
                PerformBack();
            }
            else {
                Reset();
            }
        }
        public void StopScan() {
            Reset();
            StopAbility();
        }

        public override void AbilityStopped(bool force) {
            UiRaycast.OnFocusedItem -= OnFocusedItem;
            StopScanLoopAudio();
            base.AbilityStopped(force);
        }

        public override void Update() {
            if (scanning && ScanDone()) {
                // Succesfull scan
                
                scanComponent.ScanObject(scanTarget.AssociatedOrbitObject);
                SFXManager.PlaySoundOneShot(ScanSuccesReference);
            }
        }
        
        public bool ScanDone() {
            // The comparison is strict, so the scan is not done at exactly scanFinishTime.
            return scanning && (Time.time > scanFinishTime);
        }

        public bool CanScan(OrbitObjectMarker data) {
            // Only the marker is null-checked; its AssociatedOrbitObject is used directly.
            if ( data == null ) return false;

            OrbitObject orbitObject = data.AssociatedOrbitObject;
            if (orbitObject.IsScanned) return false;
            if ( orbitObject.Type == OrbitObjectType.Satellite ) return false;
            // ScanNode objects qualify without input. Other objects that are not scanned and not
            // satellites qualify only in the frame the interact key goes down.
            if ( orbitObject is ScanNode ) return true;
            if ( Input.GetKeyDown( ControlSettings.Def.interactKey ) ) {
                return true;
            }

            return false;
        }

        public bool ScanStillValid() {
            // When no scan is running, the scan counts as valid.
            if ( !scanning ) return true;
            return CanScan(scanTarget);
        }

        public bool ScanInvalidated() {
            // A scan becomes invalid when its target fails CanScan or focus moves to another
            // marker. For a target that is not a ScanNode, CanScan holds only in the interact
            // key's press frame, so such a scan reads as invalid in every other frame.
            return !ScanStillValid() || ( scanning && scanTarget != lookedMarker );
        }

        public override void OnDestroy() {
            UiRaycast.OnFocusedItem -= OnFocusedItem;
            base.OnDestroy();
        }
    }
}
