using System;
using SYSALIN.Client.Utils;
using ResourceAssets;
using Gameplay.NPC.AI;
using UnityEngine;
using Gameplay.Utilities;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios.Actions
{
	/// <summary>
	/// Changes the intensity of every spawner with this identifier.
	/// </summary>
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
				// result starts at 0 and ignores the spawner's current value, so Increment 3 sets
				// 3 and Decrement 3 sets -3.
				int result = 0;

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
