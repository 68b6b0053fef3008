/*
 * Moves an NPC toward the target of an attack command through a single ActMoveToTarget, which
 * Initialize must create before anything else runs. The behaviour completes when it has no target
 * or the action reports done. Its network state is the base state followed by the action's state.
 */
using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
	[Serializable]
	public class BehApproachTarget : BaseBehaviour
	{
		public ActMoveToTarget approachTargetAction;

		public override NPCState State => NPCState.Approach;
		public OrbitObject Target => approachTargetAction.Target;

		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);
			approachTargetAction = new ActMoveToTarget();
			approachTargetAction.Initialize(ai, null);
		}

		public override void Tick()
		{
			approachTargetAction.Tick();
		}

		public override bool IsCompleted()
		{
			return Target == null ||
				   approachTargetAction.IsDone();
		}

		public override bool TryActivateBehaviour(BaseCommand command)
		{
			if (!BehAttack.IsAttackCommand(command))
				return false;
			// The command's own target wins; otherwise the AI's current target is used. If both
			// are null, IsCompleted is true at once.
			approachTargetAction.Target = command.data.target ?? ai.Target;
			return true;
		}

		/// Serialization
		public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.WriteData(stream, info);

			approachTargetAction.WriteData(stream, info);
		}

		public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.ReadData(stream, info);

			approachTargetAction.ReadData(stream, info);
		}
	}
}
