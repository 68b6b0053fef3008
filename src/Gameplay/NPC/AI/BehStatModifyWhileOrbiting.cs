/*
 * Orbits the AI's current target. While the NPC is within orbit range, it keeps a stat modifier
 * applied to the AI's extra stats, plus a ranged channelled modifier when ChanneledEffectRange is
 * positive. Leaving range removes both on that tick, disabling removes them, and destroying
 * destroys the stat modifier. A failed orbit step marks the behaviour complete, and only orbit
 * state is synchronised.
 */
using SYSALIN.Objects;
using SYSALIN.Space;
using System;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI {
	[Serializable]
	public class BehStatModifyWhileOrbiting : BaseBehaviour {
		public ActApplyStatMod statModAction;
		public ActOrbitTarget orbitAction;
        public List<StatMod> ChanneledEffectMods;
		public float ChanneledEffectRange;
		
		public override NPCState State { get { return NPCState.Orbiting; } }

		public override void Initialize(NpcAI ai) {
			base.Initialize(ai);
			orbitAction.Initialize(ai, this);
			statModAction.Initialize(ai, this);
		}

		public override void Tick() {
			var asTargetableObject = AI.CurrentTargetObject;
			if (!orbitAction.ExecuteBehaviour(asTargetableObject)) {
				IsComplete = true;
			}

			// Range is tested on every tick, so Apply or Remove is called again on each tick the
			// NPC stays on the same side of the range boundary, each time with the stats passed by
			// ref.
			if (orbitAction.IsInOrbitRange(transform.position, AI.CurrentTargetObject)) {
				statModAction.Apply(ref AI.GetExtraData().stats);
                // A range of zero or less switches the channelled effect off entirely, here and in
                // every removal path.
                if (ChanneledEffectRange > 0) {
                    AI.ApplyRangedChannelledMod(ref ChanneledEffectMods, ChanneledEffectRange);
                }
			} else {
				statModAction.Remove(ref AI.GetExtraData().stats);
                if (ChanneledEffectRange > 0) {
                    AI.RemoveRangedChannelledMod();
                }
			}
		}

		public override bool IsCompleted() {
			if (!(AI.CurrentBeh is BehStatModifyWhileOrbiting))
				return true;
			return false;
		}

		public override bool TryActivateBehaviour(BaseCommand command) {
			var asTargetableObject = AI.CurrentTargetObject;
			if (asTargetableObject == null) {
				return false;
			}
			return orbitAction.TryActivateAction(asTargetableObject);
		}

		public override void OnDestroy() {
			statModAction.DestroyMod(ref AI.GetExtraData().stats);
            if (ChanneledEffectRange > 0) {
                AI.RemoveRangedChannelledMod();
            }
        }

		public override void OnDisable() {
			statModAction.Remove(ref AI.GetExtraData().stats);
            if (ChanneledEffectRange > 0) {
                AI.RemoveRangedChannelledMod();
            }
        }

		public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
			orbitAction.WriteData(stream, info);
		}

		public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
			orbitAction.ReadData(stream, info);
		}

	}
}
