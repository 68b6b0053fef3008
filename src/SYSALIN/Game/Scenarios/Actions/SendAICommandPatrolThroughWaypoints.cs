/*
 * Orders each selected ship to patrol between two objects promoted from the waypoint reference.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using ResourceAssets;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class SendAICommandPatrolThroughWaypoints : SendAICommand
	{
		[SerializeField] public CsObjectReference waypointType;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context)
		{
			// Promotion runs over all orbit objects. The first two promoted objects become the two
			// ends of the patrol, so the result must hold at least two. A null result aborts with
			// an exception.
			var result = waypointType.TryPromoteObjects(SpaceManager.GetOrbitObjects());
			if (result is { } promotionResult)
			{
				ai.SendCommand(new PatrolTwoPointsCommand(promotionResult.TargetObjects[0], promotionResult.TargetObjects[1], SpaceObjects.WayPointType.WayPoint));
			}
			else
			{
				throw new Exception(string.Format("{0}: Can't find [{1}] waypoint for patrol command", typeof(SendAICommandPatrolThroughWaypoints), waypointType));
			}
		}
	}
}
