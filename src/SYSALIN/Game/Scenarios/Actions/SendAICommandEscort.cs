/*
 * Orders each selected ship to escort a single OrbitObject, which GetDynamicTarget takes from the
 * trigger or from the configured reference.
 */
using System;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using SYSALIN.Client.Utils;
using ResourceAssets;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class SendAICommandEscort : SendSingleTargetAICommand
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context)
		{
			OrbitObject target = GetDynamicTarget(context);
			ai.SendCommand(new CommandEscort(target));
		}
	}
}
