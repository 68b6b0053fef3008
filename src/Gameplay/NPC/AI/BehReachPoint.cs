/*
 * Sends the NPC to a single point. A CommandMoveTo stores its position in Point and lets the move
 * action decide whether activation succeeds; any other command is accepted and leaves Point
 * unchanged. Each tick re-executes the move toward Point and marks the behaviour complete when the
 * move reports false.
 */
using System;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI {
    [Serializable]
	public class BehReachPoint : BaseBehaviour {

        public Vector3 Point;
		public ActMoveToPoint actMoveAction;
        public ActStop actStopAction;

        public override NPCState State { get { return NPCState.Traveling; } }

        public override void Initialize(NpcAI ai) {
            base.Initialize(ai);
            actMoveAction?.Initialize(ai, this);
            actStopAction?.Initialize(ai, this);
        }

        public override void Tick() {
            if (!actMoveAction.ExecuteBehaviour(Point)) {
                IsComplete = true;
            }
        }

        public override bool IsCompleted() {
            // When another behaviour is current, this reports not completed, unlike the orbiting
            // behaviours, which report completed in that case. Otherwise it defers to the AI's own
            // destination check.
            if (!(AI.CurrentBeh is BehReachPoint))
                return false;
            return AI.HasReachedCurrentDestination();
        }

        public override bool TryActivateBehaviour(BaseCommand command) {
            if (command is CommandMoveTo moveCommand) {
                Point = moveCommand.Position;
                return actMoveAction.TryActivateAction(moveCommand.Position);
            }
            
            return true;
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
            actMoveAction.WriteData(stream, info);
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
            actMoveAction.ReadData(stream, info);
        }

    }
}
