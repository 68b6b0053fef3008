/*
 * Calls Disable on every spawner found for SpawnerIdentifier; this code switches spawners off
 * rather than removing them.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using Gameplay.NPC.AI;
using ResourceAssets;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class DirectorDestroySpawner : AbstractScenarioClassifierAction
	{
		[CsTagRef] public ScriptableObjectRef SpawnerIdentifier = default;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Invoke(Classifier.ClassifierContext context)
		{
			Director.OutputInfo($"DirectorDestroySpawner for {SpawnerIdentifier}, destroying spawners");

			foreach (Spawner spawner in GetAllSpawners(SpawnerIdentifier.ObjectRef))
			{
				spawner.Disable();
			}
		}
	}
}
