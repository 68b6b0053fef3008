/*
 * Base for single-target AI commands; subclasses call GetDynamicTarget to get the OrbitObject that
 * their command acts on.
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
	public abstract class SendSingleTargetAICommand : SendAICommand
	{
		[SerializeField] public bool targetContextTriggerObject;

		[SerializeField] public CsObjectReference target;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrbitObject GetDynamicTarget(Classifier.ClassifierContext context)
		{
			// With targetContextTriggerObject on, the trigger's own OrbitObject component is used
			// and the target reference is ignored.
			return targetContextTriggerObject ? context.Trigger.GetComponent<OrbitObject>() : target.GetObject<OrbitObject>(context);
		}
	}
}
