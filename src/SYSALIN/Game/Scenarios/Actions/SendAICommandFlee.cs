/*
 * Orders each selected ship to flee from a single OrbitObject, which GetDynamicTarget takes from
 * the trigger or from the configured reference.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using ResourceAssets;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class SendAICommandFlee : SendSingleTargetAICommand
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context)
		{
			OrbitObject target = GetDynamicTarget(context);
			ai.SendCommand(new CommandFleeFromTarget(target));
		}
	}
}
