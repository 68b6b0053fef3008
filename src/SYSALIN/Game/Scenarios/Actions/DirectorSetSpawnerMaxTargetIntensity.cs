/*
 * Changes the maximum target intensity of every spawner found for SpawnerIdentifier by setting it
 * to, adding or subtracting MaxTargetIntensity.
 */
using System;
using SYSALIN.Client.Utils;
using ResourceAssets;
using Gameplay.NPC.AI;
using UnityEngine;
using System.Runtime.CompilerServices;
using Gameplay.Utilities;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class DirectorSetSpawnerMaxTargetIntensity : AbstractScenarioClassifierAction
	{
		[CsTagRef] public ScriptableObjectRef SpawnerIdentifier = default;

		public Operation SelectedOperation = default;

		public ModifiableInt MaxTargetIntensity;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Invoke(Classifier.ClassifierContext context)
		{
			Director.OutputInfo($"DirectorSetSpawnerMaxTargetIntensity for {SpawnerIdentifier}, modifiying MaxTargetIntensity with value {MaxTargetIntensity}");

			foreach (Spawner spawner in GetAllSpawners(SpawnerIdentifier.ObjectRef))
			{
				// result starts at the current maximum, so Increment and Decrement adjust it
				// by the value.
				int result = spawner.maxTargetIntensity;

				// Set replaces the maximum, while Add and Subtract work from the current one. A
				// maximum of 10 with a value of 4 becomes 4, 14 or 6 respectively. Other Operation
				// values write 10 back unchanged.
				switch (SelectedOperation)
				{
					case Operation.Set:
						result = MaxTargetIntensity.Value;
						break;
					case Operation.Add:
						result += MaxTargetIntensity.Value;
						break;
					case Operation.Subtract:
						result -= MaxTargetIntensity.Value;
						break;
				}

				spawner.SetMaxTargetIntensity(result);
			}
		}
	}
}
