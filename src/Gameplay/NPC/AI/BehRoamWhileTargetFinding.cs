/*
 * Roams like BehRoam and, after each roam tick, runs the find-targets action against the AI
 * whenever its interval check passes for the elapsed deterministic time. Any command is accepted.
 */
using System;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI {

	[Serializable]
	public class BehRoamWhileTargetFinding : BehRoam {

		[SerializeReference]
		public ActFindTargets findTargetsAction;

		public int TargetFindingIntervalMs;

		/// <summary>
		/// Passed by ref so the interval check can keep its bookkeeping between ticks; it starts at
		/// -1.
		/// </summary>
		public int previousIntervalModule = -1;

		public override void Initialize(NpcAI ai) {
			base.Initialize(ai);
		}

		public override void Tick() {
			base.Tick();
			var timeNow = DeterministicTickRate.ElapsedTimeMilliseconds;
			if(findTargetsAction.TryExecuteActionWithInterval(timeNow, TargetFindingIntervalMs, ref previousIntervalModule)) {
				findTargetsAction.ExecuteAction(AI);
			}
		}

		public override bool TryActivateBehaviour(BaseCommand command) {
			return true;
		}

	}
}
