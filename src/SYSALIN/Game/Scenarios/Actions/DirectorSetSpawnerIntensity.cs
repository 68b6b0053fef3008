/*
 * Changes the target intensity of every spawner found for SpawnerIdentifier by setting it to,
 * adding or subtracting the configured Intensity value.
 */
using System;
using SYSALIN.Client.Utils;
using ResourceAssets;
using Gameplay.NPC.AI;
using UnityEngine;
using Gameplay.Utilities;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class DirectorSetSpawnerIntensity : AbstractScenarioClassifierAction
	{
		[CsTagRef] public ScriptableObjectRef SpawnerIdentifier = default;

		public Operation SelectedOperation = default;

		public ModifiableInt Intensity;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Invoke(Classifier.ClassifierContext context)
		{
			Director.OutputInfo($"DirectorSetSpawnerIntensity for {SpawnerIdentifier}, modifiying intensity with value {Intensity}");

			foreach (Spawner spawner in GetAllSpawners(SpawnerIdentifier.ObjectRef))
			{
				// result starts at the spawner's current value, so Increment and Decrement
				// adjust it.
				int result = spawner.TargetIntensity;

				// Set replaces the value, while Add and Subtract work from the current one. A
				// spawner at 5 with Intensity 2 ends at 2, 7 or 3 respectively. Any other
				// Operation value writes the current value back unchanged.
				switch (SelectedOperation)
				{
					case Operation.Set:
						result = Intensity.Value;
						break;
					case Operation.Add:
						result += Intensity.Value;
						break;
					case Operation.Subtract:
						result -= Intensity.Value;
						break;
				}

				spawner.SetTargetIntensity(result);
			}
		}
	}
}
