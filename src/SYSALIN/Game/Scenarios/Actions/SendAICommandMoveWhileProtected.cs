/*
 * Orders each selected ship to move to a position from positioningConfig while protected, passing
 * one object that targetObjectConfig finds for that ship's AI.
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
	public class SendAICommandMoveWhileProtected : SendAICommand
	{
		[SerializeField] public PositioningConfig positioningConfig;

		[SerializeField] public ObjectTargetingConfig targetObjectConfig;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context)
		{
			// The object is looked up separately for each AI, so different ships may get different
			// objects. If no object is found, the action aborts with an exception.
			IOrbitObject target = targetObjectConfig.FindTarget(ai, context);
			if (target == null)
				throw new Exception(string.Format("{0}: Need target config for move while protected command type", typeof(SendAICommandMoveWhileProtected)));

			ai.SendCommand(new CommandMoveWhileProtected(positioningConfig.FindPosition(context), new System.Collections.Generic.List<OrbitObject> { target as OrbitObject }));
		}
	}
}
