/*
 * Orders each selected ship to orbit between MinRotationRange and MaxRotationRange, which default
 * to 0 and 360 and are passed through unchanged.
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
	public class SendAICommandOrbit : SendAICommand
	{
		[SerializeField] public TargetingMode targetingMode;
		public float MinRotationRange;
		public float MaxRotationRange = 360f;


		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context)
		{
			// Dynamic mode picks a random healthy object of the client sector on each call.
			// Generic mode sends an orbit command with no target. Any other mode sends nothing.
			switch (targetingMode)
			{
				case TargetingMode.Dynamic:
					var target = context.GetHealthyObjects(GameSessionSector.ClientSector).RandomElement<OrbitObject>();
					ai.SendCommand(new OrbitCommand(ai.ShipAnchor, target, MinRotationRange, MaxRotationRange));
					break;
				case TargetingMode.Generic:
					ai.SendCommand(new OrbitCommand(ai.ShipAnchor, MinRotationRange, MaxRotationRange));
					break;
			}
		}
	}
}
