/*
 * Orbits a target while firing at it, ticking the orbit action and then the attack action each
 * tick. The behaviour never completes by itself. Any attack command activates it. Both actions are
 * retargeted only when the command names a different target, so repeating the same target leaves
 * the running orbit untouched. State is written and read as orbit then attack.
 */
using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
	[Serializable]
	public class BehOrbitAttackTarget : BehAttack
	{
		public ActOrbitTarget orbitTargetAction;
		public ActAttack attackAction;

		public override OrbitObject Target => orbitTargetAction.Target;

		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);
			
			orbitTargetAction = new ActOrbitTarget();
			orbitTargetAction.Initialize(ai, null);
			attackAction = new ActAttack();
			attackAction.Initialize(ai, null);
		}

		public override void Tick()
		{
			orbitTargetAction.Tick();
			attackAction.Tick();
		}

		public override bool IsCompleted() => false;

		/// Serialization
		public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.WriteData(stream, info);
			orbitTargetAction.WriteData(stream, info);
			attackAction.WriteData(stream, info);
		}

		public override bool TryActivateBehaviour(BaseCommand command)
		{
			if (!IsAttackCommand(command))
				return false;
			// Comparing against the current target avoids restarting the orbit when the same
			// target is ordered again.
			if(Target != command.data.target)
			{
				orbitTargetAction.TryActivateAction(command.data.target);
				attackAction.Target = command.data.target;
			}

			return true;
		}

		public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.ReadData(stream, info);
			orbitTargetAction.ReadData(stream, info);
			attackAction.ReadData(stream, info);
		}
	}
}
