/*
 * Orders each selected ship to attack a single OrbitObject, which GetDynamicTarget takes from the
 * trigger or from the configured reference.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class SendAICommandAttack : SendSingleTargetAICommand
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context)
		{
			OrbitObject target = GetDynamicTarget(context);
			ai.SendCommand(new CommandAttack(target));
		}
	}
}
