/*
 * Ability that lets the local player fly the attached spacecraft from the helm and fire its
 * launchers. Awake marks the player as the non-infantry helm operator, and AbilityStarted
 * subscribes the helm and launcher input actions, registers listeners that leave cruise or stop
 * the ability, and publishes the control-ship event. AbilityStopped reverses this in the opposite
 * order. Held keys write into split positive and negative input fields, one half per direction,
 * which ResetInput zeroes. EnableInput and DisableInput are guarded by inputSubscribed, so the
 * several start, stop and free-look paths that call them never add or remove a handler twice.
 */
using System;
using SYSALIN.Client.Ship;
using SYSALIN.Input;
using SYSALIN.Network;
using FMODUnity;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using Cinemachine;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.AddOns.StateSystem;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Objects.CharacterAssist;
using UnityEngine;
using UnityEngine.InputSystem;

using UnityEngine.SceneManagement;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using DG.Tweening;
using Gameplay.Helm;
using Opsive.UltimateCharacterController.Objects;
using SYSALIN.Ship.Repair;

    public partial class ControllingHelm : Ability, IRequiresActivationSource, IInputActionMapRequest, IExtendedStartSyncAbility

    {
        public const string c_LeanEventName = "OnCharacterLean";
        public LocalPlayer _localPlayer;
        /// <summary>
        /// Positive halves of the movement axes: x for right, y for ascend, z for back. Each key
        /// writes only its own half, so with left and right both held, releasing right clears
        /// _helmInputPos.x while _helmInputNeg.x stays -1.
        /// </summary>
        public Vector3 _helmInputPos = new Vector3(0f,0f,0f);
        /// <summary>
        /// Negative halves of the movement axes: x for left, y for descend, z for forward, each set
        /// to -1 while its key is held and 0 on release.
        /// </summary>
        public Vector3 _helmInputNeg = new Vector3(0f,0f,0f);
        /// <summary>
        /// Rotation is split the same way: _rotateInputPos is 1 while rotate-right is held and
        /// _rotateInputNeg is -1 while rotate-left is held.
        /// </summary>
        public float _rotateInputPos = 0;
        public float _rotateInputNeg = 0;
        public ShipExternalCamera.CameraType _currentcameraMode;
        public ISpaceCraft _helmParentSpacecraft;
        public Helm _helm;
        public CruiseControlModule _cruiseControl;
        public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        public object[] startData;
        /// <summary>
        /// True while the handlers below are attached to the input actions; it lets EnableInput and
        /// DisableInput be called repeatedly without double subscription or removal.
        /// </summary>
        public bool inputSubscribed = false;
        [SerializeField] public bool allowExternalCameraControl = true;
        public ShipPayloadLaunchSystem shipPayloadLaunchSystem;
        public bool startedPayloadInteraction = false;

        public override bool IsConcurrent => true;
        /// <summary>
        /// State is synced for every sync type except NeverSync.
        /// </summary>
        public override bool SyncAbilityState => SyncType != SyncAbilityType.NeverSync;
        public InputActionReferences InputActionReferences { get; }
        public bool AllowExternalCameraControl { get => allowExternalCameraControl; set => allowExternalCameraControl = value; }
        public object[] StartData { get => startData; set => startData = value; }
        /// <summary>
        /// Reads and writes MainAbilityActivator, so an activation source set through the interface
        /// is the one the ability uses.
        /// </summary>
        public IAbilityActivator AbilityActivator { get => MainAbilityActivator; set => MainAbilityActivator=value; }


        public override void Awake()
        {
            base.Awake();
            _localPlayer = (LocalPlayer)CgGame.Player;

            // Helm and cruise module are cached from the ship attached at Awake; later calls use
            // these references even if AttachedSpacecraft changes.
            _helm = _localPlayer.AttachedSpacecraft.Helm;
            _cruiseControl = _localPlayer.AttachedSpacecraft.Cruise;
            
            // Claims the helm for the local player as a non-infantry operator as soon as the
            // ability is created; OnDestroy clears Me again.
            _localPlayer.AttachedSpacecraft.helmOperators.Me = true;
            _localPlayer.AttachedSpacecraft.helmOperators.IsInfantry = false;
        }

        public override void OnDestroy()
        {
            _helm = null;
            _localPlayer.AttachedSpacecraft.helmOperators.Me = false;
            _listeners.Dispose();
            // Safe to call when input was never enabled, because DisableInput returns early unless
            // inputSubscribed is true.
            DisableInput();
        }

        public void ToggleCruiseMode(InputAction.CallbackContext callbackCtx)
        {
            _cruiseControl.ToggleCruiseMode();
        }
        
        
        // Called after the character starts the ability.
        public override void AbilityStarted()
        {
            m_Character.cruiseCamera.m_ExternalCameraInput = true;
            m_Character.cruiseCamera.m_ExternalCameraInput = true;
            // Idempotent: if free look already enabled input, the guard in EnableInput skips
            // resubscribing.
            EnableInput();
            // Registered on each start, as AbilityStopped disposes the listeners.
            _listeners.Register(CgServer.InCharacterSelect,
                () => {
                    m_CharacterLocomotion.TryStopAbility(this);
                });
            _listeners.Register(_localPlayer.AttachedSpacecraft.OnHullDestroyed,
                () => _cruiseControl.ExitCruiseIfActive());
            _listeners.Register(_localPlayer.AttachedSpacecraft.OnJump,
                () => _cruiseControl.ExitCruiseIfActive());
            _listeners.Register(_localPlayer.AttachedSpacecraft.OnDockedChange,
                isDocked => _cruiseControl.ExitCruiseIfActive());
            // The ship is held in a local so that the removal added to _listeners targets the same
            // ship and delegate that were subscribed, even if AttachedSpacecraft changes before
            // the stop.
            var deathShip = _localPlayer.AttachedSpacecraft;
            Action<SpaceCraft> onShipDeath = _ => {
                    m_CharacterLocomotion.TryStopAbility(this);
                };
            deathShip.OnDeath += onShipDeath;
            _listeners.Add(() => deathShip.OnDeath -= onShipDeath);
            // The shared helm controller is set before the event is published, so a listener that
            // reads it while handling the event sees this helm.
            SYSALIN.Game.ShardPlayerScene.HelmController = _helm;
            SYSALIN.MessageHub.GlobalInstance.Publish(ShipHelmController.ControlShipEvent);
            base.AbilityStarted();
        }

        // Called after the character stops the ability.
        public override void AbilityStopped(bool force)
        {
            // Input is removed before cruise is exited, so no late input can re-enter cruise. The
            // listeners are disposed here too, so the subscriptions made on start do not survive a
            // stop.
            DisableInput();
            _cruiseControl.ExitCruiseIfActive();
            _listeners.Dispose();
            // Cleared before the stop event is published, mirroring the order used on start.
            SYSALIN.Game.ShardPlayerScene.HelmController = null;
            SYSALIN.MessageHub.GlobalInstance.Publish(ShipHelmController.StopControlShipEvent);
            base.AbilityStopped(force);
        }

        public void StartHelmFreeLook()
        {
            // Reuses the start path's input subscription; a second call is ignored by the
            // inputSubscribed guard.
            EnableInput();
        }

        public void StopHelmFreeLook()
        {
            DisableInput();
            // Unlike the start of free look, stopping also hands camera control back by clearing
            // the external camera input flag.
            m_Character.cruiseCamera.m_ExternalCameraInput = false;
        }

        public void ToggleExternalThirdPersonShipView(InputAction.CallbackContext obj)
        {
            ToggleExternalView(ShipExternalCamera.CameraType.ThirdPersonCamera);
        }

        /// <summary>
        /// Switches the pilot's view to the camera type, or back to first person when it is shown
        /// already, and tells the view's listeners.
        /// </summary>
        public void ToggleExternalView(ShipExternalCamera.CameraType type)
        {
            // A second press of the same type returns to first person: from FirstPersonCamera,
            // ThirdPersonCamera selects third person, and ThirdPersonCamera again selects
            // FirstPersonCamera. The chosen mode is published with the toggle event.
            _currentcameraMode = _currentcameraMode == type ? ShipExternalCamera.CameraType.FirstPersonCamera : type;
            SYSALIN.MessageHub.GlobalInstance.Publish(_currentcameraMode, ShipExternalCamera.EventShipExternalViewToggled);
        }

        public void ActiveThrusters(InputAction.CallbackContext obj)
        {
            // Pressing and releasing thrust both leave cruise, so cruise never stays on across a
            // manual thrust.
            if (obj.performed)
            {
                _cruiseControl.UseThrust(true);
                _cruiseControl.ExitCruiseIfActive();
            }

            if (obj.canceled)
            {
                _cruiseControl.UseThrust(false);
                _cruiseControl.ExitCruiseIfActive();
            }
        }

        public void RotateLeft(InputAction.CallbackContext obj)
        {
            if (obj.performed)
            {
                // Held as -1 until the key is canceled; the right-rotation half is kept
                // separately.
                _rotateInputNeg = -1;
            }

            if (obj.canceled)
            {
                _rotateInputNeg = 0;
            }
        }

        public void RotateRight(InputAction.CallbackContext obj)
        {
            if (obj.performed)
            {
                _rotateInputPos = 1;
            }

            if (obj.canceled)
            {
                _rotateInputPos = 0;
            }
        }

        public void MoveLeft(InputAction.CallbackContext obj)
        {
            if (obj.performed)
            {
                _helmInputNeg.x = -1;
            }

            if (obj.canceled)
                _helmInputNeg.x = 0;
        }

        public void MoveRight(InputAction.CallbackContext obj)
        {
            if (obj.performed)
            {
                _helmInputPos.x = 1;
            }

            if (obj.canceled)
            {
                _helmInputPos.x = 0;
            }
        }

        public void MoveForward(InputAction.CallbackContext obj)
        {
            if (obj.performed)
            {
                // Forward writes the negative z half, and any forward input leaves cruise.
                _helmInputNeg.z = -1;
                _cruiseControl.ExitCruiseIfActive();
            }

            if (obj.canceled)
            {
                _helmInputNeg.z = 0;
            }
        }

        public void MoveBack(InputAction.CallbackContext obj)
        {
            if (obj.performed)
            {
                // Back writes the positive z half and also leaves cruise.
                _helmInputPos.z = 1;
                _cruiseControl.ExitCruiseIfActive();
            }

            if (obj.canceled)
            {
                _helmInputPos.z = 0;
            }
        }

        public void Ascend(InputAction.CallbackContext obj)
        {
            if (obj.performed)
            {
                _helmInputPos.y = 1;
                _cruiseControl.ExitCruiseIfActive();
            }

            if (obj.canceled)
            {
                _helmInputPos.y = 0;
            }
        }

        public void Descend(InputAction.CallbackContext obj)
        {
            if (obj.performed)
            {
                _helmInputNeg.y = -1;
                _cruiseControl.ExitCruiseIfActive();
            }

            if (obj.canceled)
            {
                _helmInputNeg.y = 0;
            }
        }

        public override bool CanStartAbility()
        {
            // All three must hold: a living character, a free helm boarding slot, and an open
            // infantry slot among the helm operators.
            return m_Character.IsAlive() &&
                   _localPlayer.AttachedSpacecraft.BoardingPosition.CanClaimHelmBoardingSlot() &&
                   _localPlayer.AttachedSpacecraft.helmOperators.OpenInfantry;
        }
        
        public override bool CanStopAbility(bool force)
        {
            // Stopping is refused, even when forced, while allowExternalCameraControl is false.
            return allowExternalCameraControl;
        }
        
        public void ToggleHeadSway(bool enable)
        {
            m_Character.GetComponent<HeadLook>().enabled = enable;
        }
        
        public void ResetInput()
        {
            // Zeroes every held direction, as if all movement and rotation keys had been released.
            _helmInputPos = new Vector3(0f,0f,0f);
            _helmInputNeg = new Vector3(0f,0f,0f);
            _rotateInputPos = 0;
            _rotateInputNeg = 0;
        }

        public void EnableInput()
        {
            if (inputSubscribed)
                return;

            inputSubscribed = true;
            // Hold-style keys get both performed and canceled so that the fields follow press and
            // release; ExternalCamera and CruiseToggle only react to performed, once per press.
            var helmInputActionReferences = _localPlayer.AttachedSpacecraft.effectsDriver.HelmInputActionReferences;
            helmInputActionReferences.ActivateThrusters.action.performed += ActiveThrusters;
            helmInputActionReferences.ActivateThrusters.action.canceled += ActiveThrusters;
            helmInputActionReferences.RotateLeft.action.performed += RotateLeft;
            helmInputActionReferences.RotateLeft.action.canceled += RotateLeft;
            helmInputActionReferences.RotateRight.action.performed += RotateRight;
            helmInputActionReferences.RotateRight.action.canceled += RotateRight;
            helmInputActionReferences.MoveLeft.action.performed += MoveLeft;
            helmInputActionReferences.MoveLeft.action.canceled += MoveLeft;
            helmInputActionReferences.MoveRight.action.performed += MoveRight;
            helmInputActionReferences.MoveRight.action.canceled += MoveRight;
            helmInputActionReferences.MoveForward.action.performed += MoveForward;
            helmInputActionReferences.MoveForward.action.canceled += MoveForward;
            helmInputActionReferences.MoveBack.action.performed += MoveBack;
            helmInputActionReferences.MoveBack.action.canceled += MoveBack;
            helmInputActionReferences.Ascend.action.performed += Ascend;
            helmInputActionReferences.Ascend.action.canceled += Ascend;
            helmInputActionReferences.Descend.action.performed += Descend;
            helmInputActionReferences.Descend.action.canceled += Descend;
            helmInputActionReferences.ExternalCamera.action.performed += ToggleExternalThirdPersonShipView;
            helmInputActionReferences.CruiseToggle.action.performed += ToggleCruiseMode;


            // Launcher firing uses started and canceled to drive the firingWeapon flag, while
            // selection and fire-selected act once on started.
            _localPlayer.AttachedSpacecraft.commandInput.FireLauncher.Action.started += FireLauncherStarted;
            _localPlayer.AttachedSpacecraft.commandInput.FireLauncher.Action.canceled += FireLauncherCanceled;
            _localPlayer.AttachedSpacecraft.commandInput.FireSelectedLauncher.Action.started += FireSelectedLauncher;
            _localPlayer.AttachedSpacecraft.commandInput.SelectNextLauncherDownwards.Action.started +=
                SelectNextLauncherDownwards;
            _localPlayer.AttachedSpacecraft.commandInput.SelectNextLauncherUpwards.Action.started +=
                SelectNextLauncherUpwards;
            _localPlayer.AttachedSpacecraft.commandInput.CameraRotateVertical.Action.performed +=
                CameraRotateVertical;
            _localPlayer.AttachedSpacecraft.commandInput.CameraRotateHorizontal.Action.performed +=
                CameraRotateHorizontal;
        }

        public void DisableInput()
        {
            if (!inputSubscribed)
                return;

            inputSubscribed = false;
            var helmInputActionReferences = _localPlayer.AttachedSpacecraft.effectsDriver.HelmInputActionReferences;
            // Must mirror EnableInput exactly: any handler added there and not removed here would
            // keep firing after the helm is left.
            helmInputActionReferences.ActivateThrusters.action.performed -= ActiveThrusters;
            helmInputActionReferences.ActivateThrusters.action.canceled -= ActiveThrusters;
            helmInputActionReferences.RotateLeft.action.performed -= RotateLeft;
            helmInputActionReferences.RotateLeft.action.canceled -= RotateLeft;
            helmInputActionReferences.RotateRight.action.performed -= RotateRight;
            helmInputActionReferences.RotateRight.action.canceled -= RotateRight;
            helmInputActionReferences.MoveLeft.action.performed -= MoveLeft;
            helmInputActionReferences.MoveLeft.action.canceled -= MoveLeft;
            helmInputActionReferences.MoveRight.action.performed -= MoveRight;
            helmInputActionReferences.MoveRight.action.canceled -= MoveRight;
            helmInputActionReferences.MoveForward.action.performed -= MoveForward;
            helmInputActionReferences.MoveForward.action.canceled -= MoveForward;
            helmInputActionReferences.MoveBack.action.performed -= MoveBack;
            helmInputActionReferences.MoveBack.action.canceled -= MoveBack;
            helmInputActionReferences.Ascend.action.performed -= Ascend;
            helmInputActionReferences.Ascend.action.canceled -= Ascend;
            helmInputActionReferences.Descend.action.performed -= Descend;
            helmInputActionReferences.Descend.action.canceled -= Descend;
            helmInputActionReferences.ExternalCamera.action.performed -= ToggleExternalThirdPersonShipView;
            helmInputActionReferences.CruiseToggle.action.performed -= ToggleCruiseMode;
            _localPlayer.AttachedSpacecraft.commandInput.FireLauncher.Action.started -= FireLauncherStarted;
            _localPlayer.AttachedSpacecraft.commandInput.FireLauncher.Action.canceled -= FireLauncherCanceled;
            _localPlayer.AttachedSpacecraft.commandInput.FireSelectedLauncher.Action.started -= FireSelectedLauncher;
            _localPlayer.AttachedSpacecraft.commandInput.SelectNextLauncherDownwards.Action.started -=
                SelectNextLauncherDownwards;
            _localPlayer.AttachedSpacecraft.commandInput.SelectNextLauncherUpwards.Action.started -=
                SelectNextLauncherUpwards;
            _localPlayer.AttachedSpacecraft.commandInput.CameraRotateVertical.Action.performed -=
                CameraRotateVertical;
            _localPlayer.AttachedSpacecraft.commandInput.CameraRotateHorizontal.Action.performed -=
                CameraRotateHorizontal;
        }

        public void FireLauncherStarted(InputAction.CallbackContext a)
        {
            // True from the moment the fire key starts until it is canceled.
            _localPlayer.AttachedSpacecraft.commandInput.firingWeapon = true;
        }

        public void FireLauncherCanceled(InputAction.CallbackContext a)
        {
            _localPlayer.AttachedSpacecraft.commandInput.firingWeapon = false;
        }

        public void FireSelectedLauncher(InputAction.CallbackContext a)
        {
            var spacecraftCache = _localPlayer.AttachedSpacecraft.GetSystem<SpacecraftCache>();
            var launchers = spacecraftCache.LauncherBanks.Launchers;
            // With no launchers there is nothing to fire or index, so the press is ignored.
            if (launchers.Count <= 0)
                return;

            var _selectedLauncherIndex =
                _localPlayer.AttachedSpacecraft.commandInput.selectedLauncherIndex;
            var targetingSystem = _localPlayer.AttachedSpacecraft.TargetingSystem;
            // this is the targeted object if there is one
            var selectedTarget = targetingSystem.Selected;
            // check its not an NPC ship
            if (selectedTarget != null)
                if (selectedTarget as NPCSpaceCraft != null &&
                    _localPlayer.AttachedSpacecraft as NPCSpaceCraft)
                    selectedTarget = null;
            // if its not a missile then null
            if (launchers[_selectedLauncherIndex].Launcher.IsMissileLauncher == false)
                selectedTarget = null;
            // The target is kept only for a missile launcher whose detector is the main radar, and
            // it is also dropped when both the target and the player's own ship are NPC craft;
            // otherwise TryFire gets a null target.
            if (launchers[_selectedLauncherIndex].Launcher.Detector.Id != RadarId.Main)
                selectedTarget = null;
            // take the cone position or camera position in world space
            var pos = _localPlayer.AttachedSpacecraft.CameraHolder.AttachedCamera.transform.position +
                      _localPlayer.AttachedSpacecraft.CameraHolder.AttachedCamera.transform.forward *
                      10000.0f;
            // Aims from the launcher's next firing position at a point 10000 units ahead of the
            // camera, so the shot converges on what the camera faces; the normalized vector is
            // then turned into the ship's local space.
            var dir = (pos - launchers[_selectedLauncherIndex].Launcher.NextFiringPosition.position)
                .normalized;
            var locomotionSystem = _localPlayer.AttachedSpacecraft;
            // transform target vector by rigidibody to get local direction (local space to ship)
            dir = locomotionSystem.rigidBody.transform.InverseTransformDirection(dir);
            // Firing, the fire time and the UI refresh are all skipped while the ship is in the
            // NotSelected state.
            if (_localPlayer.AttachedSpacecraft.State != SpacecraftState.NotSelected)
            {
                // then we try to fire
                launchers[_selectedLauncherIndex].Launcher.TryFire(a, selectedTarget, dir);
                _localPlayer.AttachedSpacecraft.commandInput.fireTime = Time.time;
                // update any UI for the launch status.
                _localPlayer.AttachedSpacecraft.commandInput.UpdateSelectedLauncherInUI();
            }
        }

        public void SelectNextLauncherDownwards(InputAction.CallbackContext a)
        {
            var spacecraftCache = _localPlayer.AttachedSpacecraft.GetSystem<SpacecraftCache>();
            var launchers = spacecraftCache.LauncherBanks.Launchers;
            if (launchers.Count <= 0)
                return;
            // Steps one launcher forward and wraps: with 3 launchers, index 2 becomes 3 % 3 = 0.
            _localPlayer.AttachedSpacecraft.commandInput.selectedLauncherIndex =
                ++_localPlayer.AttachedSpacecraft.commandInput.selectedLauncherIndex % launchers.Count;
            _localPlayer.AttachedSpacecraft.commandInput.UpdateSelectedLauncherInUI();
        }

        public void SelectNextLauncherUpwards(InputAction.CallbackContext a)
        {
            var spacecraftCache = _localPlayer.AttachedSpacecraft.GetSystem<SpacecraftCache>();
            var launchers = spacecraftCache.LauncherBanks.Launchers;

            if (launchers.Count <= 0)
                return;
            // Steps one launcher back without going negative by adding Count - 1 before the
            // modulo: with 3 launchers, index 0 becomes (0 + 2) % 3 = 2 and index 1 becomes 0.
            _localPlayer.AttachedSpacecraft.commandInput.selectedLauncherIndex =
                (_localPlayer.AttachedSpacecraft.commandInput.selectedLauncherIndex +
                 (launchers.Count - 1)) % launchers.Count;
            _localPlayer.AttachedSpacecraft.commandInput.UpdateSelectedLauncherInUI();
        }


        public void CameraRotateVertical(InputAction.CallbackContext obj)
        {
            // Camera look is forwarded to the ship's camera holder only while helm input is
            // subscribed.
            _localPlayer.AttachedSpacecraft.CameraHolder.RotateVertical(obj);
        }

        public void CameraRotateHorizontal(InputAction.CallbackContext obj)
        {
            _localPlayer.AttachedSpacecraft.CameraHolder.RotateHorizontal(obj);
        }
    }
