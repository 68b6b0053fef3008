/*
 * Keeps the NPC orbiting the AI's current target object and scans for targets to attack on every
 * tick. Activation can first replace AI.Target with the target of an OrbitCommand. It then needs a
 * resolved target object, which the orbit action must accept. A failed orbit step marks the
 * behaviour complete, and only the orbit action's state is synchronised.
 */
using System;
using SYSALIN.Objects;
using SYSALIN.Space;
using Photon.Pun;
using Unity.Mathematics;
using UnityEngine;

namespace Gameplay.NPC.AI {
	[Serializable]
	public class BehOrbitAroundTarget : BaseBehaviour {

		public ActOrbitTarget orbitAction;
		public ActScanForTargets scanAction;

		public override NPCState State { get { return NPCState.Orbiting; } }

		public override void Initialize(NpcAI ai) {
			base.Initialize(ai);
			orbitAction.Initialize(ai, this);
			scanAction?.Initialize(ai, this);
		}

		public override void Tick() {
			var asTargetableObject = AI.CurrentTargetObject;
			if (!orbitAction.ExecuteBehaviour(asTargetableObject)) {
				IsComplete = true;
			}
			ScanForTargetsToAttack();
		}

		public override bool IsCompleted() {
			if (!(AI.CurrentBeh is BehOrbitAroundTarget))
				return true;
			return false;
		}

		public override bool TryActivateBehaviour(BaseCommand command) {
			// A command without a target, or a command of another type, leaves AI.Target
			// unchanged, so activation falls back to whatever target the AI already has.
			if (command is OrbitCommand orbit && orbit.Target != null) {
				AI.Target = orbit.Target;
			}
			var asTargetableObject = AI.CurrentTargetObject;
			if (asTargetableObject == null) {
				return false;
			}
			return orbitAction.TryActivateAction(asTargetableObject);
		}

		public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
			orbitAction.WriteData(stream, info);
		}

		public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
			orbitAction.ReadData(stream, info);
		}

	}
}
