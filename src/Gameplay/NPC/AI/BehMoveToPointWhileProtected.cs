/*
 * Moves an NPC to its target with a speed boost that grows with the number of protecting ships in
 * range. Each Tick counts protectors while none have been found yet, and picks a buff tier from
 * that count. It turns that tier's stat mods and the remaining distance into a boost. The boost
 * goes to the ship as a MoveSpeed modifier, or to the agent and move action when there is no ship
 * mover. OnBehaviourEnd undoes both forms. Its reported state is NPCState.MineResource.
 */
using SYSALIN.Space;
using System;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects.Controllers;
using Opsive.UltimateCharacterController.Traits;
using UnityEngine;

namespace Gameplay.NPC.AI
{
	[Serializable]
	public partial class BehMoveToPointWhileProtected : BaseBehaviour, Gameplay.Utilities.IModifierSource
	{
		[Serializable]
		public class ProtectionBuff
		{
			/// <summary>
			/// A tier applies when at least this many protectors are within protectionDistance.
			/// </summary>
			public int RequiredProtectorCount;
			//"Flee movement speed boost for every position if buff is active"
			public List<StatMod> StatMods;
		}

		public ActMoveToPoint moveAction;
		public List<OrbitObject> possibleProtectors;
		[SerializeField]
		public float protectionDistance = 28f;

		[SerializeField]
		public List<ProtectionBuff> ModifiersWhenProtected;
		public int activeProtectorsCount;	//for debugging
		public RepeatEventScheduler.RepeatEventHandle intervaledModApplicationHandle;

		/// <summary>
		/// -1 means no tier applies, and Tick then uses a boost of 0.
		/// </summary>
		public int activeBuffsIndex = 0;	//specific for this behavior, with multiple buffs

		/// <summary>
		/// Set only when agent.speedModifier was changed, so OnBehaviourEnd resets the agent only
		/// in that case.
		/// </summary>
		private bool agentSpeedModified;

		public override NPCState State => NPCState.MineResource;

		public override void Initialize(NpcAI ai)
		{
			base.Initialize(ai);
			moveAction = new ActMoveToPoint();
			moveAction.Initialize(ai, null);
		}

		public override void Tick()
		{
			// Protectors are recounted only while the count is zero; once any are found, the count
			// and tier stay fixed for later ticks.
			if (activeProtectorsCount == 0)
				ActiveProtectorsCheck();

			// An index outside the tier list, such as -1, gives no boost.
			float calculatedStatBoost = activeBuffsIndex >= 0 && activeBuffsIndex < ModifiersWhenProtected.Count
				? GetTotalStatBoostFromBuff(ModifiersWhenProtected[activeBuffsIndex].StatMods, moveAction.DistanceToTarget)
				: 0f;
			
			if(ai.agentAsNpcShip != null && ai.agentAsNpcShip.Mover != null)
			{
				NpcShip shipAgent = ai.agentAsNpcShip;

				// The MoveSpeed modifier is replaced on every tick with the current boost.
				StatModifier modifier = new StatModifier(calculatedStatBoost);
				shipAgent.AddOrUpdateModifier(Stat.MoveSpeed, modifier);
			}
			else
			{
				// Without a ship mover the boost is set on the agent and the move action each tick.
				agent.speedModifier = 1f + calculatedStatBoost;
				agentSpeedModified = true;

				// The agent gets a multiplier of 1 + boost while the move action gets the raw
				// boost; 0.3 gives 1.3 and 0.3.
				moveAction.speedModifier = calculatedStatBoost;
			}

			moveAction.Tick();
		}

		public override bool IsCompleted()
		{
			return Target == null || moveAction.IsDone();
		}

		public override bool TryActivateBehaviour(BaseCommand command)
		{
			if (!(command is CommandMoveWhileProtected))
				return false;
			// Only the move action's target is set; any previous speed state is left to
			// OnBehaviourEnd.
			moveAction.target = command.data.target;
			return true;
		}

		public bool IsProtected()
		{
			return true;
		}

		public void ActiveProtectorsCheck()
		{
			activeProtectorsCount = NumberOfActiveProtectors();
			activeBuffsIndex = GetIntendedBuffIndex();
		}

		/// <summary>
		/// Null, destroyed, trajectory-less or position-less entries are skipped. The distance test
		/// uses distanceToSphereCenter when the protector shares the anchoring target's sphere, and
		/// distanceToSpawn otherwise. A distance at most protectionDistance (28 by default) counts
		/// as one protector.
		/// </summary>
		public int NumberOfActiveProtectors()
		{
			int result = 0;
			foreach (var possibleProtector in possibleProtectors)
			{
				if (possibleProtector == null || possibleProtector.IsDestroyed || possibleProtector.Trajectory == null || possibleProtector.currentSectivePosition == null)
					continue;

				float distanceForTesting = DynamicValues.distanceToSpawn;
				if (possibleProtector.Trajectory.SphereIndex == agent.ActiveAnchoringTarget.Trajectory.SphereIndex)
					distanceForTesting = DynamicValues.distanceToSphereCenter;

				float distance = possibleProtector.Trajectory.GetDistancePointAStarTypeLogic(possibleProtector.Trajectory.SphereIndex, agent.ActiveAnchoringTarget.Trajectory.SphereIndex, possibleProtector.currentSectivePosition.Value, distanceForTesting, false);

				if (distance <= protectionDistance)
					result++;
			}

			return result;
		}

		/// <summary>
		/// Counts the tiers that are met and subtracts one. With tiers needing 1, 3 and 5, three
		/// protectors meet two tiers, giving index 1, and zero protectors give -1. This is the
		/// highest met tier only when tiers are listed in ascending order.
		/// </summary>
		public int GetIntendedBuffIndex()
		{
			int possibleResult = 0;
			foreach (var individualBuff in ModifiersWhenProtected)
			{
				if(individualBuff.RequiredProtectorCount <= activeProtectorsCount)
					possibleResult++;
			}
			return possibleResult - 1;
		}

		public override void OnBehaviourEnd()
		{

			var shipAgent = ai.agent.GetComponent<NpcShip>();
			if (shipAgent != null)
			{
				// A default StatModifier overwrites the boost on the ship.
				StatModifier modifier = new StatModifier();
				shipAgent.AddOrUpdateModifier(Stat.MoveSpeed, modifier);
			}
			if (agentSpeedModified)
			{
				agent.speedModifier = 1f;
				agentSpeedModified = false;
			}

			// Clears the move action's boost as well.
			moveAction.speedModifier = 0;
			base.OnBehaviourEnd();
		}

		public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.WriteData(stream, info);
			moveAction.WriteData(stream, info);
		}

		public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
		{
			base.ReadData(stream, info);
			moveAction.ReadData(stream, info);
		}
	}
}
