/*
 * Orders each selected ship to investigate a position found by positioningConfig for the current
 * context.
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
	public class SendAICommandInvestigate : SendAICommand
	{
		[SerializeField] public PositioningConfig positioningConfig;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context)
		{
			// A PositioningConfig left at its default value counts as unset and stops the action
			// with an exception.
			if (positioningConfig.Equals(default(PositioningConfig)))
			{
				throw new Exception(string.Format("{0}: Need positioning config for investigate command type", typeof(SendAICommandInvestigate)));
			}

			ai.SendCommand(new CommandInvestigate(positioningConfig.FindPosition(context)));
		}
	}
}
