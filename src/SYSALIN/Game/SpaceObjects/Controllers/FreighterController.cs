/*
 * Builds the freighter's behaviour from the interceptor's patrol, investigate, aggressive and
 * collect states plus an Escape state that can only be reached from Aggressive. The Escape state's
 * enter passes its escape logic the NpcImpulseJumper found on the driver, and its update does
 * nothing. Escape is chosen when there is an active investigate target, this client owns the ship,
 * and the hull has dropped below a set fraction of its maximum.
 */
using SimpleFsm = SYSALIN.Utils.SimpleFsm;
using System;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Utils;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    public class FreighterController : InterceptorController {
        /// <summary>
        /// Fraction of maximum hull below which ShouldChangeToEscape passes. At 0.7, a hull of 60
        /// out of 100 gives 0.6 and escapes; 70 out of 100 does not.
        /// </summary>
        [SerializeField] [Range(0f, 1f)]
        public float escapeJumpWhenBelowHealth = 0.7f;
        [SerializeField] public ImpulseCommand escapeImpulseCommand;

        public override void SetupFsm() {
            fsm = new SimpleFsm.SimpleFsm("Freighter FSM");
            patrolLogic = new PatrolStateLogic(ShipMover);
            investigateLogic = new InvestigateStateLogic(ShipMover, _targetSelector);
            aggressiveLogic = new AggressiveStateLogic(ShipMover, _targetSelector, escapeDistance, minEscapeAngle, maxEscapeAngle, minDistanceToTarget);
            collectLogic = new CollectStateLogic(ShipMover);
            escapeLogic = new EscapeStateLogic(OrbitObject.Driver.GetComponent<NpcImpulseJumper>());

            // Builds the aggressive logic's inner states, which its LogicEnter and LogicUpdate
            // drive, so this must run before the aggressive state can be entered.
            aggressiveLogic.SetupFsm();

            var patrolState = new SimpleFsm.State(nameof(InterceptorController.State.Patrol), patrolLogic.LogicEnter, patrolLogic.LogicUpdate);
            var investigateState = new SimpleFsm.State(nameof(InterceptorController.State.Investigate), investigateLogic.LogicEnter, investigateLogic.LogicUpdate);
            var aggressiveState = new SimpleFsm.State(nameof(InterceptorController.State.Aggressive),
                aggressiveLogic.LogicEnter,
                aggressiveLogic.LogicUpdate, aggressiveLogic.LogicExit
            );
            var checkForCollectableState = new SimpleFsm.State(nameof(InterceptorController.State.Collect),
                collectLogic.LogicEnter, collectLogic.LogicUpdate);
            var escapeState = new SimpleFsm.State(nameof(InterceptorController.State.Escape), escapeLogic.LogicEnter, () => { });

            fsm.AddBidirectional(patrolState, investigateState, ShouldChangeToInvestigate);
            fsm.AddBidirectional(investigateState, aggressiveState, ShouldChangeToAggressive);
            fsm.AddBidirectional(aggressiveState, patrolState, ShouldChangeToPatrol);
            fsm.AddBidirectional(patrolState, checkForCollectableState, collectLogic.ShouldChangeToCollect);
            fsm.AddBidirectional(checkForCollectableState, aggressiveState, ShouldChangeToAggressive);
            fsm.AddBidirectional(checkForCollectableState, patrolState, () => !collectLogic.ShouldChangeToCollect());
            // One-way: this machine has no transition leading out of Escape.
            fsm.AddUnidirectional(aggressiveState, escapeState, ShouldChangeToEscape);
        }

        public override void OnFsmStateChanged() { photonView.RPC(nameof(NotifyFsmStateChanged), RpcTarget.Others, CurrentState); }

        public bool ShouldChangeToEscape() {
            // The float cast keeps the hull ratio fractional even when hull values are integers.
            // The IsMine check limits the switch to the owning client.
            return investigateLogic._target is { isActiveAndEnabled: true } enemy
                   && OrbitObject.IsMine
                   && ((float)OrbitObject.SpaceObject.HullCurrent / OrbitObject.SpaceObject.HullMax < escapeJumpWhenBelowHealth);
        }
    }
}
