/*
 * Makes the NPC orbit the active target of the AI's current behaviour, which is expected to be a
 * BehHostile, and attack a random part of that target on each tick where the orbit step reports
 * true. The behaviour counts as completed once the current behaviour is no longer hostile, and
 * only the orbit action's state is synchronised over the network.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Objects;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI {
	[Serializable]
	public class BehOrbitAndRetaliate : BaseBehaviour {

		public ActOrbitTarget orbitAction;
		public ActAttack attackAction;

		public override NPCState State { get { return NPCState.OrbitingAndRetaliating; } }

		public override void Initialize(NpcAI ai) {
			base.Initialize(ai);
		}

		public override void Tick() {
			var hBeh = AI.CurrentBeh as BehHostile;
			var target = hBeh.ActiveTarget;
			if (orbitAction.ExecuteBehaviour(target)) {
				// ActiveTarget is read again here instead of reusing the local from before the
				// orbit step, so the null check applies to its value after orbiting.
				if (hBeh.ActiveTarget != null)
					attackAction.ExecuteBehaviour(hBeh.ActiveTarget.GetRandomPart());
			}
		}

		public override bool IsCompleted() {
			var hBeh = AI.CurrentBeh as BehHostile;
			if (hBeh == null)
				return true;
			return false;
		}

		public override bool TryActivateBehaviour(BaseCommand command) {
			if (!(AI.CurrentBeh is BehHostile)) {
				return false;
			}
			var target = (AI.CurrentBeh as BehHostile).ActiveTarget;
			return orbitAction.TryActivateAction(target);
		}

		public override bool HandleSignal(BaseSignal signal) {
			return false;
		}

		public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
			orbitAction.WriteData(stream, info);
		}

		public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
			orbitAction.ReadData(stream, info);
		}

	}
}
