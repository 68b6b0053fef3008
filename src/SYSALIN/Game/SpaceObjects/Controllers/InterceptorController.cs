/*
 * Runs an NPC ship's top-level behaviour as a state machine over patrol, investigate, aggressive
 * and collect logic objects that share one ship mover and one target selector. Each frame, Update
 * refreshes the investigate target and steps the machine unless the mover holds a command of
 * priority 1 or more. A state change sets CurrentState by parsing the state's name and sends it
 * over Photon to the other clients, which switch their own machines to the state with that name.
 * When the master client changes and this client owns the view, it rebuilds the machine and
 * resumes the last known state.
 */
using SimpleFsm = SYSALIN.Utils.SimpleFsm;
using System;
using SYSALIN.Utils;
using Photon.Pun;
using Photon.Realtime;
using Sirenix.OdinInspector;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    public partial class InterceptorController : NpcController<Space.SpaceCraft> {
        /// <summary>
        /// Each FSM state is named after a member here, and CurrentState is recovered by Enum.Parse
        /// of that name, so renaming either side breaks the lookup. The base machine has states
        /// only for the first four members.
        /// </summary>
        public enum State {
            Patrol,
            Investigate,
            Aggressive,
            Collect,
            Escape,
            InCombat,
            OutOfCombat,
            Destroyed
        }

        public event Action<State> stateChanged;

        public SimpleFsm.SimpleFsm fsm;

        public PatrolStateLogic patrolLogic;
        public InvestigateStateLogic investigateLogic;
        public AggressiveStateLogic aggressiveLogic;
        public EscapeStateLogic escapeLogic;
        public CollectStateLogic collectLogic;
        public TargetSelector _targetSelector;

        [NonSerialized] public State CurrentState;
        [SerializeField]
        public float escapeDistance;
        [SerializeField]
        public float minEscapeAngle, maxEscapeAngle;
        [SerializeField]
        public float minDistanceToTarget;

        public NpcShipMover ShipMover => OrbitObject.Driver.GetComponent<NpcShipMover>();

        public override void Awake() {
            base.Awake();
            // Keeps a selector assigned before Awake and creates one only when none exists. It
            // must exist before SetupFsm, which hands it to the logic objects.
            _targetSelector ??= new TargetSelector(OrbitObject);
            SetupFsm();
            ShipMover.CommandCleared += () => SetCommand(CommandMode.Cleared);
        }

        public void Update() {
            investigateLogic._target = _targetSelector.GetBestTarget();
            // Logic that sets a priority of 1 or more pauses this machine: AggressiveStateLogic
            // sets 1 on every update and InvestigateStateLogic sets 5 on enter. The outer machine
            // moves again only once that command is cleared or replaced at priority 0.
            if (!ShipMover.HasCommand || ShipMover.CurrentCommand.priority < 1)
                fsm.Update();
        }

        public void SetPatrolCommand(PatrolCommand command) {
            // Sent to every client including this one. The orbit object is passed by its name, or
            // as null when there is none.
            photonView.RPC(nameof(SetCommand), RpcTarget.All, CommandMode.SetPatrol, (int)command.mode, command.orbitObject != null ? command.orbitObject.name : null, command.patrolPoint,
                command.maxWaypointRotation, command.minPatrolDistance, command.maxPatrolDistance);
        }

        public virtual void SetupFsm() {
            fsm = new SimpleFsm.SimpleFsm("Interceptor FSM");
            patrolLogic = new PatrolStateLogic(ShipMover);
            investigateLogic = new InvestigateStateLogic(ShipMover, _targetSelector);
            aggressiveLogic = new AggressiveStateLogic(ShipMover, _targetSelector, escapeDistance, minEscapeAngle, maxEscapeAngle, minDistanceToTarget);
            collectLogic = new CollectStateLogic(ShipMover);
            escapeLogic = new EscapeStateLogic();

            var patrolState = new SimpleFsm.State(nameof(State.Patrol), patrolLogic.LogicEnter, patrolLogic.LogicUpdate);
            var investigateState = new SimpleFsm.State(nameof(State.Investigate), investigateLogic.LogicEnter, investigateLogic.LogicUpdate);
            var aggressiveState = new SimpleFsm.State(nameof(State.Aggressive),
                aggressiveLogic.LogicEnter,
                aggressiveLogic.LogicUpdate, aggressiveLogic.LogicExit
            );
            var checkForCollectableState = new SimpleFsm.State(nameof(State.Collect),
                collectLogic.LogicEnter, collectLogic.LogicUpdate);

            fsm.AddBidirectional(patrolState, investigateState, ShouldChangeToInvestigate);
            fsm.AddBidirectional(investigateState, aggressiveState, ShouldChangeToAggressive);
            fsm.AddBidirectional(aggressiveState, patrolState, ShouldChangeToPatrol);
            fsm.AddBidirectional(patrolState, checkForCollectableState, collectLogic.ShouldChangeToCollect);
            fsm.AddBidirectional(checkForCollectableState, aggressiveState, ShouldChangeToAggressive);
            fsm.AddBidirectional(checkForCollectableState, patrolState, () => !collectLogic.ShouldChangeToCollect());
            // Handlers run in the order they are added, so CurrentState is already updated when
            // StateChangedCallback raises stateChanged and when OnFsmStateChanged sends it.
            fsm.stateChanged += s => CurrentState = (State)Enum.Parse(typeof(State), s.name);
            fsm.stateChanged += StateChangedCallback;
            fsm.stateChanged += s => OnFsmStateChanged();
            // The machine starts in Patrol.
            fsm.RequestStateChange(patrolState);
        }

        public void StateChangedCallback(SimpleFsm.State s) => stateChanged?.Invoke(CurrentState);

        public virtual void OnFsmStateChanged() { photonView.RPC(nameof(NotifyFsmStateChanged), RpcTarget.Others, CurrentState); }

        [PunRPC]
        public void NotifyFsmStateChanged(State state) {
            // Runs on receiving clients. A state with no matching FSM state, such as InCombat,
            // only updates CurrentState.
            CurrentState = state;
            var stateName = Enum.GetName(typeof(State), state);
            var stateToActivate = fsm.AllStates.Find(s => s.name == stateName);
            if (stateToActivate != null) fsm.RequestStateChange(stateToActivate);
        }

        public bool ShouldChangeToAggressive() {
            // Needs the selector's last target to be active and enabled, and fails while the mover
            // is following a waypoint.
            return _targetSelector.LastTarget is { isActiveAndEnabled: true } enemy
                   && ShipMover.CurrentCommand.mode != MovementMode.Waypoint;
        }

        public virtual bool ShouldChangeToPatrol() {
            return ShipMover.CurrentCommand.mode is MovementMode.MoveTowards or MovementMode.Waypoint;
        }

        public bool ShouldChangeToInvestigate() {
            return investigateLogic._target is { isActiveAndEnabled: true }
                   && ShipMover.CurrentCommand.mode is MovementMode.MoveTowards or MovementMode.Waypoint;
        }

        public override void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient) {
            // If the new master client is the local player, then we need to take over the NPCs logic
            if (photonView.IsMine) {
                // Take over the NPCs logic
                fsm = new SimpleFsm.SimpleFsm($"{GetType()} FSM");
                investigateLogic._target = null;
                patrolLogic.patrolCommand = default;
                SetupFsm();
                // Collect is resumed as Patrol rather than by its own name.
                if (CurrentState == State.Collect)
                    CurrentState = State.Patrol;
                var stateName = Enum.GetName(typeof(State), CurrentState);
                var state = fsm.AllStates.Find(s => s.name == stateName);
                if (state != null)
                    fsm.RequestStateChange(state);
                else {
                    // Falls back to Patrol when the last state has no FSM state of that name, for
                    // example Escape or InCombat in the base machine.
                    var patrolState = fsm.AllStates.Find(s => s.name == nameof(State.Patrol));
                    fsm.RequestStateChange(patrolState);
                }
            }
        }
    }
}
