/*
 * Casts a shielding area ability on a cooldown. Each tick, when the shield action's interval check
 * passes for the scene timestamp, the find-targets action runs against the AI. Initialize must run
 * first, because it derives the shield action from findTargetsAction and registers a stop
 * instruction with the facade controller. With StopsMovingWhileCasting set, a cast also mutes the
 * NPC's closing-distance effect and zeroes its velocity, and OnBehaviourEnd restores movement,
 * removes the stop instruction and lifts the mute.
 */
using System;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI {
	/// <summary>
	/// Pretty standard behaviour for NPCs to use a shielding AOE ability on TargetableTransformObjects as defined in the FindTargetsAction.
	/// </summary>
	[Serializable]
	public class BehShieldGenerateAOE : BaseBehaviour {

		public int CooldownMs;
		public bool CastsImmediatelyOnAggro;
		public bool StopsMovingWhileCasting;
        
		[SerializeReference]
		public ActFindTargets findTargetsAction;
        /// <summary>
        /// Not serialized, because Initialize rebuilds it from findTargetsAction.
        /// </summary>
        [NonSerialized]
        public ActShieldTargets shieldTargetsAction;
        
        [NonSerialized]
        public int AbilityStartTime;
        
        /// <summary>
        /// Passed by ref to the interval check so the cooldown bookkeeping persists between ticks.
        /// </summary>
        public int previousModuleTime;
        /// <summary>
        /// Cleared at each cast and reported by IsCompleted, so the behaviour ends only once
        /// something sets it back to true.
        /// </summary>
        public bool isDone;

        public FIStop stopInstruction = new FIStop();

        public override NPCState State { get { return NPCState.AOE; } }

		public override void Initialize(NpcAI ai) {
			base.Initialize(ai);
            // Tick calls through this field, so the configured find-targets action is expected to
            // be an ActShieldTargets.
            shieldTargetsAction = findTargetsAction as ActShieldTargets;

            // add a stop instruction to facade since aoe uses one
            FacadeController.Instance.AddInstruction(stopInstruction);
        }

        public override void Tick() {
			var timeNow = AI.World.SceneState.Timestamp;
            if(shieldTargetsAction.TryExecuteActionWithInterval(timeNow, CooldownMs, ref previousModuleTime)) {
                AbilityStartTime = timeNow;
                findTargetsAction.ExecuteAction(AI);
                isDone = false;

                if (StopsMovingWhileCasting) {
                    // mute closing distance only once, it will be reset by shield targets after casting
                    if (!FacadeController.Instance.IsMuteSet(EffectID.NpcClosingDistance)) {
                        FacadeController.Instance.SetMute(EffectID.NpcClosingDistance, true);

                        // Sets movement velocity = 0f
                        if (AI.CurrentBeh is BehHostile hostileBeh) {
                            // With a hostile behaviour current, its normal velocity, acceleration
                            // and turn speed go along with the zero speed; otherwise the AI data
                            // defaults are used.
                            AI.SetMoveVelocity(0f, hostileBeh.NormalVelocity, hostileBeh.NormalAccel, hostileBeh.NormalTurnSpeed);
                        } else {
                            AI.SetMoveVelocity(0f, AI.data.velocityNormal, AI.data.accelNormal, AI.data.turnSpeedNormal);
                        }
                    }

                    // start moving again after cast or if was stopped before
                    var hBeh = AI.CurrentBeh as BehHostile;
                    // isDone was cleared earlier in this same tick, so here only a true result
                    // from the stop instruction's Deactivate takes this path. Taking it restores
                    // the hostile normal velocity, or the data default, and lifts the mute in the
                    // same tick.
                    if (isDone || stopInstruction?.Deactivate() == true) {
                        AI.SetMoveVelocity(
                            hBeh != null ? hBeh.NormalVelocity : AI.data.velocityNormal,
                            AI.data.velocityNormal,
                            AI.data.accelNormal,
                            AI.data.turnSpeedNormal);

                        FacadeController.Instance.SetMute(EffectID.NpcClosingDistance, false);
                    }
                }
            }
		}

        public override bool IsCompleted() {
			return isDone;
		}

		/// <summary>
		/// The takeover callback runs for every caster. Casters that do not stop while casting
		/// return right after it, so velocity restore, instruction removal and unmuting apply only
		/// to stopping casters.
		/// </summary>
		public override void OnBehaviourEnd() {
            if(AI != null) {
                TookOverBehaviour?.OnTookOverBehaviour(AI);
            }
            
            if (!StopsMovingWhileCasting) {
                return;
            }

            // restore move values
            if (AI != null) {
                if (AI.CurrentBeh is BehHostile hostileBeh) {
                    AI.SetMoveVelocity(4000, hostileBeh.NormalVelocity, hostileBeh.NormalAccel, hostileBeh.NormalTurnSpeed);
                } else {
                    AI.SetMoveVelocity(4000, AI.data.velocityNormal, AI.data.accelNormal, AI.data.turnSpeedNormal);
                }
            }

            if (AI != null) {
                FacadeController.Instance.RemoveInstruction(stopInstruction);
            }
            
            FacadeController.Instance.SetMute(EffectID.NpcClosingDistance, false);
		}

        /// <summary>
        /// Only non-stopping casters remove the stop instruction here; for stopping casters the
        /// removal happens in OnBehaviourEnd.
        /// </summary>
        public override void OnDestroy() {
            if (!StopsMovingWhileCasting) {
                FacadeController.Instance.RemoveInstruction(stopInstruction);
            }
            base.OnDestroy();
        }

        public override bool HandleSignal(BaseSignal signal) {
			return false;
		}

		public override bool TryActivateBehaviour(BaseCommand command) {
			// Activation depends only on the configuration flag, and the command is ignored.
			return CastsImmediatelyOnAggro;
		}

		public override void WriteData(PhotonStream stream, PhotonMessageInfo info) {
			findTargetsAction.WriteData(stream, info);
		}

		public override void ReadData(PhotonStream stream, PhotonMessageInfo info) {
			findTargetsAction.ReadData(stream, info);
		}
	}
}
