/*
 * Makes an NPC flee from a target through one ActFleeTarget, configured from inspector fields when
 * a flee command activates it. Activation sets the target, the minimum and maximum distances to
 * keep, the close-range speed modifiers and an optional jittered duration. Each Tick re-resolves
 * the flee destination before ticking the action. The behaviour completes when the target is gone
 * or the action reports done.
 */
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using Opsive.UltimateCharacterController.Traits;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.NPC.AI
{
	[Serializable]
	public class BehFleeFromTarget : BaseBehaviour
	{
		public ActFleeTarget fleeAction;
		[Tooltip("Modifier to apply to the agent's max speed when its target is within CloseByDistance")]
		public List<StatMod> ModifiersWhenCloseBy;

		[Tooltip("Distance in meters used to apply the SpeedModifierWhenCloseBy speed altering modifier")]
		public float CloseByDistance;

		[Tooltip("When the agent is MaximumFleeDistance meters away from its target, the behavior will complete")]
		public float MaximumFleeDistance;

		[SerializeField]
		public bool hasLimitedDuration;
		[SerializeField]
		public float minimumDuration;
		[SerializeField]
		public float durationJitter;
		
		public override NPCState State => NPCState.Flee;
		public OrbitObject Target => fleeAction.Target;

		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);

			fleeAction = new ActFleeTarget();
			fleeAction.Initialize(ai, null);
		}

		public override void Tick()
		{
			fleeAction.ResolveDestination();
			fleeAction.Tick();
		}

		public override bool IsCompleted()
		{
			return Target == null || fleeAction.IsDone();
		}

		public override bool TryActivateBehaviour(BaseCommand command)
		{
			if (!(command is CommandFleeFromTarget))
				return false;
			fleeAction.Target = command.data.target ?? ai.Target;
			

			// A non-positive MaximumFleeDistance falls back to 500.
			var maximumFleeDistance = MaximumFleeDistance > 0 ? MaximumFleeDistance : 500;
			// A non-positive CloseByDistance falls back to 1.5 times the agent's orbit radius; for
			// example, radius 10 gives 15.
			var minFleeDistance = CloseByDistance > 0 ? CloseByDistance : (float)(ai.OrbitObject.OrbitRadius * 1.5);

			// The flee task's jitter shifts every distance threshold by the same amount, and it is
			// 0 without such a task. Example: CloseBy 20, Maximum 0, jitter 5 gives a minimum of
			// 25 and a maximum of 505.
			var difference = (_ai.Task as NPCTaskFlee)?.distanceToFleeJitter ?? 0;
			
			// Modifiers are cleared first, so each activation installs only this command's set,
			// shifted by the same jitter.
			fleeAction.ResetModifiersWhenCloseToTarget();

			foreach (StatMod statMod in ModifiersWhenCloseBy)
			{
				fleeAction.AddModifierWhenCloseToTarget(statMod.MaxDistanceToTarget + difference, statMod.DistanceModifier, statMod.ModifierPerMeter);
			}

			if (hasLimitedDuration)
			{
				// Random.Range on floats is inclusive, so minimum 10 with jitter 2 gives a
				// duration from 8 to 12. The action's own jitter is switched off so the value is
				// not randomised twice.
				fleeAction.duration = minimumDuration + UnityEngine.Random.Range(-durationJitter, +durationJitter);
				fleeAction.hasJitter = false; //We already jitter this over on the state.
			}
			else
			{
				// Without a limited duration the duration is set to zero, which also overwrites
				// any value from an earlier activation.
				fleeAction.duration = 0.0f;
			}

			fleeAction.minDistanceToKeepFromTarget = minFleeDistance + difference;
			fleeAction.maxDistanceToKeepFromTarget = maximumFleeDistance + difference;
			
			
			return true;
		}

		/// Serialization
		public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.WriteData(stream, info);
			fleeAction.WriteData(stream, info);
		}

		public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.ReadData(stream, info);
			fleeAction.ReadData(stream, info);
		}
	}
}
