/*
 * Adds one configured unit entry to every spawner found for SpawnerIdentifier, enabling any
 * disabled spawner first.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using Gameplay.NPC.AI;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class DirectorAddSpawnerUnitEntry : AbstractScenarioClassifierAction
	{
		[CsTagRef] public ScriptableObjectRef SpawnerIdentifier = default;

		public SpawnerUnitEntry UnitsEntryToSpawn;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Invoke(Classifier.ClassifierContext context)
		{
			// UnitsEntryToSpawn must be set, because the log line reads its TargetPrefabs count
			// before any spawner is touched.
			Director.OutputInfo($"DirectorAddSpawnerUnitEntry for {SpawnerIdentifier}, adding {UnitsEntryToSpawn.TargetPrefabs.Count} new units");
			foreach (Spawner spawner in GetAllSpawners(SpawnerIdentifier.ObjectRef))
			{
				// A disabled spawner is enabled before the entry is added to it.
				if (spawner != null && !spawner.enabled)
				{
					spawner.Enable();
				}

				spawner.AddSpawnerUnitEntry(UnitsEntryToSpawn);
			}
	
		}
	}
}
