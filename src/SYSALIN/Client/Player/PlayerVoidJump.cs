using System;
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// The local player's void jump as the debug console drives it: the course plotted, the
    /// phase it is in (a <see cref="Gameplay.Ship.VoidJump.VoidJumpState"/> phase number) and the
    /// movement it hands to the ship. The course, the phases and the effects go to the local
    /// ship's <see cref="VoidJumpSystem"/>.
    /// </summary>
    public class PlayerVoidJump : MonoBehaviour
    {
        public static PlayerVoidJump Local;

        private int _voidJumpState;
        private int _destinationIndex = -1;

        /// <summary>
        /// The phase; setting it puts the local jump system into the phase (see
        /// <see cref="HandOn"/>).
        /// </summary>
        public int voidJumpState
        {
            get => _voidJumpState;
            set
            {
                _voidJumpState = value;
                HandOn(value);
            }
        }

        public DateTime voidJumpStateOffsetDateTime;
        public float voidJumpTimer;
        public TimeSpan departureInterval = TimeSpan.FromSeconds(10);
        public TimeSpan ETATimeSpan = TimeSpan.FromSeconds(30);
        public JumpLocation ActiveLocation = new JumpLocation();
        public string Destination;
        public InteractableBase DestinationObject;
        public MovementValues PlayerMovement = new MovementValues();
        public MovementValues CurrentMovementValues = new MovementValues();
        public Vector3 humanoidTargetPosition;
        public Quaternion humanoidTargetRotation = Quaternion.identity;
        public DateTime serverLocalTime => DateTime.UtcNow;

        public Vector3 forwardVector => transform.forward;

        public void Awake()
        {
            if (Local == null)
            {
                Local = this;
            }
        }

        public void OnDestroy()
        {
            if (Local == this)
            {
                Local = null;
            }
        }

        /// <summary>
        /// Sets the jump's destination: a named sector of the session's route, which the local
        /// jump system takes as its destination, or an object to jump to; with neither, the
        /// destination is cleared. False when the named sector is empty or not on the route.
        /// </summary>
        public bool PlotCourse(string destination = null, InteractableBase withObj = null)
        {
            _destinationIndex = -1;
            if (destination == null && withObj == null)
            {
                Destination = null;
                DestinationObject = null;
                return true;
            }
            if (destination != null && destination.Trim().Length == 0)
            {
                Debug.LogError("No destination to plot a course to.");
                return false;
            }
            if (destination != null)
            {
                _destinationIndex = GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors.FindIndex(s => s.SectorName == destination);
                if (_destinationIndex < 0)
                {
                    Debug.LogError($"No sector {destination} on the route to plot a course to.");
                    return false;
                }
                VoidJumpSystem.LocalInstance?.SetDestinationSector(_destinationIndex);
            }
            Destination = destination ?? withObj.name;
            DestinationObject = withObj;
            return true;
        }

        /// <summary>
        /// Enters the phase from now on.
        /// </summary>
        public void SetState(int phase)
        {
            voidJumpState = phase;
            voidJumpStateOffsetDateTime = serverLocalTime;
        }

        /// <summary>
        /// Puts the local jump system into the phase: the exit vector set (or unset, back to the
        /// jump under way) on every client, else the system's state of the phase's kind. A
        /// departure starts the jump once its countdown has run (<see cref="Update"/>); a phase
        /// that no state of the system stands for stays the console's own.
        /// </summary>
        private void HandOn(int phase)
        {
            var system = VoidJumpSystem.LocalInstance;
            if (system == null)
            {
                return;
            }
            if (phase == VoidJumpState.ExitVectorSet || phase == VoidJumpState.Active)
            {
                system.ExitVectorSet(phase == VoidJumpState.ExitVectorSet);
                return;
            }
            int index = system.states.FindIndex(s => s.StateKind == (VoidJumpStateKind)phase);
            if (index >= 0)
            {
                system.ChangeActiveStateByIndex(index);
            }
        }

        /// <summary>
        /// The departure countdown: once the timer the console set (else the departure interval)
        /// has passed, the master client starts the jump into the void, as the drive does.
        /// </summary>
        public void Update()
        {
            if (_voidJumpState != VoidJumpState.Departing && _voidJumpState != VoidJumpState.DepartingWithoutWaypoint)
            {
                return;
            }
            var wait = voidJumpTimer > 0f ? TimeSpan.FromSeconds(voidJumpTimer) : departureInterval;
            var system = VoidJumpSystem.LocalInstance;
            if (system == null || serverLocalTime - voidJumpStateOffsetDateTime < wait)
            {
                return;
            }
            voidJumpTimer = 0f;
            _voidJumpState = VoidJumpState.SpinningUp;
            system.photonView.RPC(nameof(VoidJumpSystem.RequestLockRpc), RpcTarget.MasterClient, 0);
        }

        /// <summary>
        /// Stops the player's movement where it is.
        /// </summary>
        public void ForceComeToStop()
        {
            PlayerMovement.InitialMoveState = EngineState.Idle;
            PlayerMovement.InitialMoveSpeed = 0f;
            PlayerMovement.InitialMovePosition = transform.position;
            PlayerMovement.InitialMoveRotation = transform.rotation;
            PlayerMovement.InitialMoveDirection = transform.forward;
        }

        public void PlayEffectsForTransitionIntoExitVectorSet() => VoidJumpSystem.LocalInstance?.DebugPlayEffectsForTransitionIntoExitVectorSet();

        public void PlayEffectsForTransitionIntoRotating() => VoidJumpSystem.LocalInstance?.DebugPlayEffectsForTransitionIntoRotating();

        public void PlayEffectsForTransitionIntoSpinningUp() => VoidJumpSystem.LocalInstance?.DebugPlayEffectsForTransitionIntoSpinningUp();

        public void PlayEffectsForTransitionIntoTravelling() => VoidJumpSystem.LocalInstance?.DebugPlayEffectsForTransitionIntoTravelling();

        public void PlayEffectsForTransitionIntoApproachingDestination() => VoidJumpSystem.LocalInstance?.DebugPlayEffectsForTransitionIntoApproachingDestination();

        public void PlayEffectsForTransitionIntoSpinningDown() => VoidJumpSystem.LocalInstance?.DebugPlayEffectsForTransitionIntoSpinningDown();

        public void PlayEffectsForTransitionIntoInactive() => VoidJumpSystem.LocalInstance?.DebugPlayEffectsForTransitionIntoInactive();

        public void SendDataToServer() => SendDestination(RpcTarget.AllViaServer, null);

        public void SendDataToOwner() => SendDestination(RpcTarget.MasterClient, VoidJumpSystem.LocalInstance?.photonView.Owner);

        public void SendDataToMasterClient() => SendDestination(RpcTarget.MasterClient, null);

        /// <summary>
        /// Sends the plotted sector to the jump system on the target (the player when given, as a
        /// scene view's master), by its SetDestinationSector RPC; nothing while no sector is plotted.
        /// </summary>
        private void SendDestination(RpcTarget target, Photon.Realtime.Player player)
        {
            var system = VoidJumpSystem.LocalInstance;
            if (system == null || _destinationIndex < 0)
            {
                return;
            }
            if (player != null)
            {
                system.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), player, _destinationIndex);
            }
            else
            {
                system.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), target, _destinationIndex);
            }
        }

        /// <summary>
        /// Where the player is: the sectors of its mission arc, nearest first.
        /// </summary>
        public class JumpLocation
        {
            public System.Collections.Generic.List<string> MainObjectiveSectors = new System.Collections.Generic.List<string>();

            public string ToFirstMainObjective() => MainObjectiveSectors.Count > 0 ? MainObjectiveSectors[0] : "";

            public string ToDeepMostMainObjective() => MainObjectiveSectors.Count > 0 ? MainObjectiveSectors[MainObjectiveSectors.Count - 1] : "";
        }

        /// <summary>
        /// How the ship moves when the jump hands it on.
        /// </summary>
        public class MovementValues
        {
            public EngineState InitialMoveState;
            public float InitialMoveSpeed;
            public Vector3 InitialMovePosition;
            public Vector3 InitialMoveDirection = Vector3.forward;
            public Quaternion InitialMoveRotation = Quaternion.identity;
        }
    }
}
