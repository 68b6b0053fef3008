using Photon.Pun;
using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
	// This Behaviour extende BehFleeFromTarget, and we give it the ability to seek new targets every now and then
	// This is because we often have the case were the fleeing ship is not in combat, and flees from the only ship which tried to interact with them.
	// By giving them the ability to seek targets which might be around them, we make sure the fleeing ship does not get stuck
	[Serializable]
	public class BehFleeWhileTargetFinding : BehFleeFromTarget
	{
		[SerializeReference]
		public ActFindTargets findTargetsAction;

		public int TargetFindingIntervalMs = 1000;

		public int previousIntervalModule;
        
		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);
			findTargetsAction = new ActFindTargets();
			findTargetsAction.Initialize(ai, null);
			// Stores the phase within the interval so Tick can detect wraparound.
			previousIntervalModule = (int)((long)(PhotonNetwork.Time * 1000d) % TargetFindingIntervalMs);
		}

		public override void Tick()
		{
			int currentIntervalModule = (int)((long)(PhotonNetwork.Time * 1000d) % TargetFindingIntervalMs);

			// If previous time is ahead of current time, we have passed the interval
			if (previousIntervalModule > currentIntervalModule)
				findTargetsAction.Tick();
			
			previousIntervalModule = currentIntervalModule;
			
			// Target search runs before fleeing, so a found target can affect this tick's flee.
			base.Tick();
		}

		public override bool TryActivateBehaviour(BaseCommand command)
		{
			findTargetsAction.Activate(ai);
		
			return base.TryActivateBehaviour(command);
		}
		
	}
}
