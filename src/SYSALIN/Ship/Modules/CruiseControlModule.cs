/*
 * Locks a ship onto a captured velocity and angular velocity, or has it turn to match that
 * velocity, while cruising is on. The lock is held in VelocityLocked, whose validators stop it
 * from turning on while force-disabled, unpowered or just after a collision. While the lock is on,
 * FixedUpdate zeroes steering on every physics step and drives the engine toward the stored
 * targets. Toggling, void-jump state changes and collisions switch the lock through
 * EnableCruiseControl, which acts only for the owner of the photon view. Power changes re-run the
 * checks that can add a disabler.
 */
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Status;
using SYSALIN.Space;
using FMOD.Studio;
using FMODUnity;
using Gameplay.Ship;
using Gameplay.Ship.VoidJump;
using Gameplay.Utilities;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

using Player = Photon.Realtime.Player;

namespace SYSALIN.Ship.Modules
{
    public partial class CruiseControlModule : CellModule, IDescriptiveModifierSource, IInRoomCallbacks
    {
        public ShipEngine Engine;

        /// <summary>
        /// Its collision event is subscribed while the module is enabled and starts the collision
        /// lockout.
        /// </summary>
        public RepulsionSystem ShipRepulsion;

        public StatMod[] CruisingModeModifiers;

        public ChangeResponsiveBool VelocityLocked;

        /// <summary>
        /// Any attached ship node farther than this from any active player counts as a reason to
        /// disable cruising; the comparison is done on squared distances.
        /// </summary>
        public float MaxPlayerDistance;

        /// <summary>
        /// Multipliers on the cruise-mode propulsion and turn speed constants passed to the engine.
        /// </summary>
        public float TweakFactorThrust;
        public float TweakFactorTorque;

        public VoidJumpSystem voidJumpSystem;

        public RepeatEventScheduler.RepeatEventHandle disableCruisingCheckHandle;

        /// <summary>
        /// Set by a ship collision and cleared by a scheduled event one second later; while it is
        /// set, ToggleCruiseMode returns early and the lock cannot turn on.
        /// </summary>
        public bool collisionOcurred;

        /// <summary>
        /// Selects the FixedUpdate branch; SetCruisingMode writes LockedOn for true and MatchSpeed
        /// for false.
        /// </summary>
        public CruisingModeStatus lastCruisingModeStatus;

        /// <summary>
        /// Captured when cruising is enabled and held until the next enable.
        /// </summary>
        public Vector3 targetLockedVelocity;
        public Vector3 targetLockedAngularVelocity;
        public bool cruiseControlForcedDisabled = false;

        public override void Start()
        {
            base.Start();
            
            // Validators are added once, in Start.
            VelocityLocked.AddValidator(ValidateNotForceDisabled);
            VelocityLocked.AddValidator(ValidateIsPowered);
            VelocityLocked.AddValidator(ValidateNotActivelyColliding);
            OnPowerStateChanged += PowerStateChange;

            if (Node && Node.Ship)
            {
                voidJumpSystem = Node.Ship.ControlledVoidJumpSystem;
            }
        }

        public override void OnEnable()
        {
            base.OnEnable();

            if (ShipRepulsion)
            {
                ShipRepulsion.OnCollision += OnShipCollision;
            }

            if (voidJumpSystem)
            {
                voidJumpSystem.OnVoidJumpStateEnter +=
                    PlayerShipVoidJumpStateChanged;
            }
        }

        public override void OnDisable()
        {
            base.OnDisable();

            if (ShipRepulsion)
            {
                ShipRepulsion.OnCollision -= OnShipCollision;
            }

            if (voidJumpSystem)
            {
                voidJumpSystem.OnVoidJumpStateEnter -=
                    PlayerShipVoidJumpStateChanged;
            }
        }

        // The guards hold cruising from turning on; turning it off is always let through.
        public bool ValidateNotForceDisabled(bool oldVal, bool newVal)
        {
            return !newVal || !cruiseControlForcedDisabled;
        }
        
        public bool ValidateIsPowered(bool oldVal, bool newVal)
        {
            return !newVal || Module.IsPowered;
        }

        public bool ValidateNotActivelyColliding(bool oldVal, bool newVal)
        {
            return !newVal || !collisionOcurred;
        }

        public void PlayerShipVoidJumpStateChanged(VoidJumpState voidJumpState)
        {
            // A null state gives a null StateKind and falls to default, which changes nothing.
            // Engaging turns cruising on. Void calls SetCruisingMode(false) directly, skipping
            // both the owner check and the disabler check. Inactive goes through
            // EnableCruiseControl(false).
            switch (voidJumpState?.StateKind)
            {
                case VoidJumpStateKind.Engaging:
                    EnableCruiseControl(true);
                    break;
                case VoidJumpStateKind.Void:
                    SetCruisingMode(false);
                    break;
                case VoidJumpStateKind.Inactive:
                    EnableCruiseControl(false);
                    break;
                default:
                    return;
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            
            if (VelocityLocked.Value)
            {
                // zero out steering input
                ZeroOutSteering();

                // LockedOn holds both linear and angular velocity. MatchSpeed passes
                // targetLockedVelocity for both vector arguments of TurnToMatchSpeed. Any other
                // status leaves the engine untouched, though steering is still zeroed.
                switch (this.lastCruisingModeStatus)
                {
                    case CruisingModeStatus.LockedOn:
                        Engine.LockShip(targetLockedVelocity, targetLockedAngularVelocity,
                                                          Constants.PROPULSION_SPEED_CRUISE_MODE * TweakFactorThrust);
                        break;

                    case CruisingModeStatus.MatchSpeed:
                        Engine.TurnToMatchSpeed(targetLockedVelocity, targetLockedVelocity,
                                                Constants.PROPULSION_SPEED_CRUISE_MODE * TweakFactorThrust,
                                                Constants.TURN_SPEED_CRUISE_MODE * TweakFactorTorque);
                        break;
                }

                // Returning skips StopLockingShip, which otherwise runs on every physics step
                // while unlocked.
                return;
            }

            this.Engine.StopLockingShip();
        }

        public void PowerStateChange(bool isPowered)
        {
            CheckCruisingModeDisablers();
        }

        public void OnShipCollision()
        {
            // The flag is raised before scheduling, so a toggle in the meantime is refused; the
            // scheduled action turns cruising off and records a disabler for the last mode.
            collisionOcurred = true;
            RepeatEventScheduler.DoUntil(this.Node.Ship.Steering.SteeringIsZero, () =>
            {
                EnableCruiseControl(false);
                NetworkNotifyDisableCruiseMode((byte)lastCruisingModeStatus);
            },
                2, 1, forceDoNow: false);
            RepeatEventScheduler.ScheduleEvent(1f, () => collisionOcurred = false);
        }

        #region Rpc and toggle methods

        public void ToggleCruiseMode()
        {
            if ( collisionOcurred ) return;

            ShipStatus shipStatus = ShipStatus.Of(Node.Ship);

            // Not cruising switches to MatchSpeed, MatchSpeed switches to LockedOn, and LockedOn
            // switches back to MatchSpeed.
            var modeToSwitchTo = shipStatus.Status is not CruisingModeStatus cruisingModeStatus ? CruisingModeStatus.MatchSpeed :
                cruisingModeStatus == CruisingModeStatus.MatchSpeed                             ? CruisingModeStatus.LockedOn : CruisingModeStatus.MatchSpeed;

            var shouldEnable = modeToSwitchTo != shipStatus.Status;

            if (shouldEnable)
            {
                ClearCruisingModeDisablers();
                shipStatus.Status = modeToSwitchTo;
            }
            
            EnableCruiseControl(shouldEnable);
        }

        public void SetCruisingMode(bool isLocked)
        {
            // After a disable this reads MatchSpeed, so a disabler recorded afterwards from
            // lastCruisingModeStatus carries MatchSpeed.
            lastCruisingModeStatus = isLocked ? CruisingModeStatus.LockedOn : CruisingModeStatus.MatchSpeed;
            VelocityLocked.Value = isLocked;
        }

        public void EnableCruiseControl(bool isEnabled)
        {
            // Clients that do not own the view do nothing here.
            if (photonView.IsMine)
            {
                SetCruisingMode(isEnabled);
                if (isEnabled)
                {
                    // Captures the ship's current orbital velocity and the rigidbody's angular
                    // velocity as the targets to hold.
                    NetworkNotifyEnableCruiseMode(Node.Ship.OrbitLogic.Velocity,
                                                 Node.Ship.GetComponent<Rigidbody>()?.angularVelocity ?? Vector3.zero);
                    return;
                }

                CheckCruisingModeDisablers();
                return;
            }
        }

        [PunRPC]
        public void NetworkNotifyEnableCruiseMode(Vector3 targetLockedVelocity,
                                                  Vector3 targetLockedAngularVelocity)
        {
            this.targetLockedVelocity        = targetLockedVelocity;
            this.targetLockedAngularVelocity = targetLockedAngularVelocity;
            Debug.Log("Setting cruise control to true " + this.VelocityLocked.Value + " " + this.targetLockedVelocity + " " + this.targetLockedAngularVelocity);
            ClearCruisingModeDisablers();
        }

        [PunRPC]
        public void NetworkNotifyDisableCruiseMode(byte cruisingModeStatus)
        {
            Debug.Log("Cruise Mode Disable from network");
            AddCruisingModeDisabler((CruisingModeStatus)cruisingModeStatus);
        }

        #endregion

        public void CheckCruisingModeDisablers()
        {
            // Only an active lock is checked.
            if (!VelocityLocked.Value)
            {
                return;
            }

            var isModeDisabled = false;

            if (!isModeDisabled)
            {
                // The far-player test runs first, and the power test runs only if it passes;
                // either one failing adds a disabler for the current mode.
                isModeDisabled = CheckDisableDueToPlayersFar();
            }

            if (!isModeDisabled)
            {
                isModeDisabled = !Module.IsPowered;
            }

            if (!isModeDisabled)
            {
                return;
            }

            AddCruisingModeDisabler(lastCruisingModeStatus);
        }

        /// <summary>
        /// Returns true when the ship or the player list is absent. Otherwise every active player
        /// must be within MaxPlayerDistance of every attached node: with a limit of 100, one player
        /// whose squared distance to any attached node exceeds 10000 disables cruising. No attached
        /// nodes, or no players, gives false.
        /// </summary>
        public bool CheckDisableDueToPlayersFar()
        {
            var ship = Node?.Ship;
            if (ship == null)
            {
                return true;
            }

            var players = SpaceObjectsAll.Singleton.ActivePlayers;
            if (players == null)
            {
                return true;
            }

            foreach (var shipNode in ship.VisibleShipNodes)
            {
                if (shipNode.IsDetached)
                {
                    continue;
                }

                foreach (var charAssign in players)
                {
                    var distSqr = (shipNode.transform.position - charAssign.transform.position).sqrMagnitude;
                    if (distSqr > MaxPlayerDistance * MaxPlayerDistance)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void ZeroOutSteering()
        {
            // Clears all steering axes on every locked physics step so player input cannot work
            // against the engine lock.
            var steering = this.Node.Ship.Steering;
            steering.Axis    = Vector3.zero;
            steering.Axis2   = Vector3.zero;
            steering.Axis3   = Vector3.zero;
            steering.Precise = Vector3.zero;
        }

        #region IInRoomCallbacks

        /// <summary>
        /// Empty room callbacks required by IInRoomCallbacks.
        /// </summary>
        public void OnPlayerEnteredRoom(Player newPlayer)
        {
        }
        
        public void OnPlayerLeftRoom(Player otherPlayer)
        {
        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
        }

        public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
        {
        }

        public void OnMasterClientSwitched(Player newMasterClient)
        {
        }

        #endregion

        #region IDescriptiveModifierSource

        /// <summary>
        /// Header and description text this module supplies as a modifier source.
        /// </summary>
        public string GetHeader()
        {
            return "Cruise Control";
        }

        public string GetDescription()
        {
            return "Adds autopilot capabilities that can be toggled on or off.";
        }

        #endregion
    }
}
