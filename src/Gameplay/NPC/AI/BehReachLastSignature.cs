/*
 * Moves the NPC toward the AI's current signature. Initialize records the signature's position,
 * and each tick issues a move only while the signature is more than 5 units from that recorded
 * spot. TryActivateBehaviour always declines a command and IsCompleted always reports false.
 */
using SYSALIN.Objects;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using Photon.Pun;
using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
	/// <summary>
	/// Behaviour used for spawn state to target the latest signature
	/// </summary>
	[Serializable]
	public class BehReachLastSignature : BaseBehaviour
	{
		public ActMoveToPoint actMoveAction;
		public ActScanForTargets scanAction;
		public Vector3 _lastKnownPosition;

		public override NPCState State { get { return NPCState.Traveling; } }

		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);

			if (AI.currentSignature != null)
				_lastKnownPosition = AI.currentSignature.transform.position;
		}

		public override void Tick()
		{
			// The distance is measured against the position stored at Initialize, not against the
			// previous tick's position. For example, with the stored position at (0,0,0), a
			// signature at (3,4,0) is exactly 5 away and issues no move, while one at (6,0,0)
			// does.
			if (AI.currentSignature != null && Vector3.Distance(_lastKnownPosition, AI.currentSignature.transform.position) > 5)
				actMoveAction.ExecuteBehaviour(AI.currentSignature.transform.position);
		}

		public override bool IsCompleted()
		{
			return false;
		}

		public override bool TryActivateBehaviour(BaseCommand command)
		{
			return false;
		}

		public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
		{
			actMoveAction.WriteData(stream, info);
		}

		public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
		{
			actMoveAction.ReadData(stream, info);
		}
	}
}
