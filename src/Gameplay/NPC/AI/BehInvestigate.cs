/*
 * Sends an NPC to a point and scans for targets once it arrives. Tick moves until the move action
 * reports done, then ticks the scan instead. The behaviour never completes by itself. A
 * TargetDetected signal whose hostile is an NPC ship is reported as handled. Each activation
 * builds a fresh move action and resets the scan, so an earlier arrival does not carry over.
 */
using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
	[Serializable]
	public class BehInvestigate : BaseBehaviour
	{
		public ActMoveToPoint moveAction;
		public ActScanForTargets scanAction;

		public override NPCState State => NPCState.Investigate;

		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);
			moveAction = new ActMoveToPoint();
			moveAction.Initialize(ai, null);
			scanAction = new ActScanForTargets();
			scanAction.Initialize(ai, null);
		}

		public override void Tick()
		{
			if (moveAction != null)
			{
				if (moveAction.IsDone())
					scanAction.Tick();
				else
					moveAction.Tick();
			}
		}
		
		public override bool IsCompleted()
		{
			return false;
		}

		public override bool HandleSignal(BaseSignal signal)
		{
			switch (signal.GetSignalID())
			{
				case ESignalID.TargetDetected:
					var targetDetectedSignal = signal as HostileDetectedSignal;
						// Only a non-null hostile that is an NPC ship is handled; anything else
						// falls through to false.
						if (targetDetectedSignal.Hostile != null 
						    && targetDetectedSignal.Hostile.SpaceObject.ObjectType == ESpaceObjectType.NPCShip)
					{
						return true;
					}
						break;
			}
			
			return false;
		}

		public override bool TryActivateBehaviour(BaseCommand command)
		{
			if (!(command is CommandInvestigate))
				return false;
			// A fresh action per command means IsDone from an earlier investigation cannot skip
			// the new move.
			moveAction = new ActMoveToPoint();
			moveAction.Initialize(ai, null);
			// Without a target position, the fresh action keeps its default target point.
			if (command.data.targetPosition != null)
				moveAction.TargetPoint = command.data.targetPosition.Value;

			scanAction.Reset();
			return true;
		}

		/// Serialization
		public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.WriteData(stream, info);

			moveAction.WriteData(stream, info);
			scanAction.WriteData(stream, info);
		}

		public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.ReadData(stream, info);

			moveAction.ReadData(stream, info);
			scanAction.ReadData(stream, info);
		}
	}
}
