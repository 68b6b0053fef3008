/*
 * Gets or creates the spawner for SpawnerIdentifier. When setInitialValues is on, it also assigns
 * the configured SpawnerProfile to that spawner.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using Code.Utilities.Attributes;
using Gameplay.NPC.AI;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class DirectorCreateSpawner : AbstractScenarioClassifierAction
	{
		[BoolToggleButtons("On", "Off")] 
		[SerializeField] public bool setInitialValues = false ;
		
		[CsTagRef] public ScriptableObjectRef SpawnerIdentifier = default;
		
		[SerializeField]
		public SpawnerProfile profile = null;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Invoke(Classifier.ClassifierContext context)
		{
			Director.OutputInfo($"DirectorCreateSpawner for {SpawnerIdentifier}, creating new spawner");
			Spawner spawner = GetOrCreateSpawnerController(SpawnerIdentifier.ObjectRef);

			// With setInitialValues off, the profile field is ignored. With it on, a missing
			// profile ends Invoke with an exception, and the spawner already exists by that point.
			if (setInitialValues)
			{
				if (profile != null)
				{
					spawner.SpawnerProfile = profile;
				}
				else
				{
					throw new NullReferenceException($"Cannot apply initial values for {spawner} because there is no spawner profile present");
				}
			}
		}
	}
}
