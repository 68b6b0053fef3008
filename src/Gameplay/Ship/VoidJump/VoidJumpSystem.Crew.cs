using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Power;
using Gameplay.SpacePlatforms;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The parts of the ship and crew the void jump states work on, the states they switch to by
    /// name, and the events others listen to.
    /// </summary>
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// Tells the ship's feedback of jump moments and answers whether this client runs the
        /// jump.
        /// </summary>
        public readonly VoidJumpMaster Master = new VoidJumpMaster();

        /// <summary>
        /// The countdown sentence shown while the jump is sequenced.
        /// </summary>
        public SentenceText jumpSentenceText = new SentenceText();

        /// <summary>
        /// Raised with a message each time the jump sequence is set.
        /// </summary>
        public readonly VoidJumpSequenceEvent voidJumpSequenced = new VoidJumpSequenceEvent();

        public PowerSystem PowerCoordinationSystem;

        /// <summary>
        /// Where the jump leaves the ship; holds the fade effect played on interdiction.
        /// </summary>
        public SpawnPoint spawnPoint;

        /// <summary>
        /// The players the jump carries to the destination.
        /// </summary>
        public List<SYSALIN.Game.Player.Player> PlayersInDestination = new List<SYSALIN.Game.Player.Player>();

        public SYSALIN.Space.FlightDestination TargetedDestination;

        /// <summary>
        /// The void sector the jump is locked on, as the owner sent it.
        /// </summary>
        public VoidSpaceSector LockedOnSector;

        /// <summary>
        /// Spin applied to the ship while spinning up, in degrees per second around each axis.
        /// </summary>
        public Vector3 SpinRates;

        /// <summary>
        /// The jump countdown as the world event shares it.
        /// </summary>
        public JumpSequencing jumpSequencing = new JumpSequencing();

        public ShipLightController shipLightController = new ShipLightController();

        public ShipJumpController shipJumpController = new ShipJumpController();

        /// <summary>
        /// The crew's side of the jump: the arrival alerts they are shown.
        /// </summary>
        public readonly JumpPlayerHandler PlayerHandler = new JumpPlayerHandler();

        /// <summary>
        /// The system itself, as the states reach it through the ship's jump system.
        /// </summary>
        public VoidJumpSystem jumpSystem => this;

        public MovingSpacePlatform MovingPlatform => PlayerShipPlatform;

        public MovingSpacePlatform ship => PlayerShipPlatform;

        // States reached by name rather than by their place in the state list.
        public VoidJumpState aligning => FindOrAddState<VoidJumpAligning>();
        public VoidJumpState spinningDown => FindOrAddState<VoidJumpSpinningDown>();
        public VoidJumpState voidJump => FindOrAddState<VoidJumpSpinningUp>();
        public VoidJumpState voidJumpApproachingEndRun => FindOrAddState<VoidJumpApproachingEndRun>();
        public VoidJumpState voidJumpApproachingPreservingSession => FindOrAddState<VoidJumpApproachingPreservingSession>();
        public VoidJumpState approachingDestination => FindOrAddState<VoidJumpApproachingDestination>();
        public VoidJumpState inactive => FindOrAddState<VoidJumpInactive>();

        /// <summary>
        /// True once the jump has a sector to lock on.
        /// </summary>
        public bool IsInRange => LockedOnSector != null;

        /// <summary>
        /// The state types in list order, as GetPhase reads them.
        /// </summary>
        public IEnumerable GetVoidJumpStateValues => states.Select(s => (object)s.GetType()).ToList();

        private Action<VoidJumpState> _onVoidJumpStateEnter;
        private bool _watchingStateChanges;

        /// <summary>
        /// Raised with the new state after each change.
        /// </summary>
        public event Action<VoidJumpState> OnVoidJumpStateEnter
        {
            add
            {
                if (!_watchingStateChanges)
                {
                    _watchingStateChanges = true;
                    StateChanged += previous => _onVoidJumpStateEnter?.Invoke(activeState);
                }

                _onVoidJumpStateEnter += value;
            }
            remove => _onVoidJumpStateEnter -= value;
        }

        public event Action OnPlayerEnteredVoid
        {
            add => OnVoidEntered += value;
            remove => OnVoidEntered -= value;
        }

        public event Action<GameSessionSector> OnSectorEnterAction
        {
            add => OnSectorEnter += value;
            remove => OnSectorEnter -= value;
        }

        private ShipHatchLink _shipHatch;

        /// <summary>
        /// The hatch's link to the jump system whose sector entries it follows.
        /// </summary>
        public ShipHatchLink shipHatch => _shipHatch ??= new ShipHatchLink { ReferenceObject = this };

        /// <summary>
        /// Passes the signal to the jump drive; the lights turn red while the drive is on.
        /// </summary>
        public void SendControllerSignal(ShipJumpController.ShipJumpSignal signal)
        {
            shipJumpController.ReceiveSignal(signal);
            shipLightController.lightingState = shipJumpController.IsDriveOn
                ? ShipLightController.LightingState.RedJumpState
                : ShipLightController.LightingState.Normal;
        }

        /// <summary>
        /// Switches to the given state; a state not yet in the list is added at its end.
        /// </summary>
        public void SetState(VoidJumpState state)
        {
            if (state == null || state == activeState)
            {
                return;
            }

            int index = states.IndexOf(state);
            if (index < 0)
            {
                state.voidJumpSystem = this;
                states.Add(state);
                index = states.Count - 1;
            }

            if (activeState == null)
            {
                activeState = state;
                activeState.OnEnter(null);
                activeStateIndex = index;
                StateChanged?.Invoke(null);
                return;
            }

            ChangeActiveStateByIndex(index);
        }

        private VoidJumpState FindOrAddState<S>() where S : VoidJumpState, new()
        {
            VoidJumpState state = states.Find(s => s is S);
            if (state == null)
            {
                state = new S { voidJumpSystem = this };
                states.Add(state);
            }

            return state;
        }

        /// <summary>
        /// The crew's side of a jump.
        /// </summary>
        public class JumpPlayerHandler
        {
            public readonly DestinationArrivalAlertsHandler DestinationArrivalAlertsHandler = new DestinationArrivalAlertsHandler();
        }

        /// <summary>
        /// Links a ship hatch to the system whose sector entries it follows.
        /// </summary>
        [Serializable]
        public class ShipHatchLink
        {
            public VoidJumpSystem ReferenceObject;
        }
    }
}
