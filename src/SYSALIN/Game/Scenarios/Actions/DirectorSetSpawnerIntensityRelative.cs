/*
 * Sets a spawn pool count override on every spawner found for SpawnerIdentifier. The override
 * scales with how many objects in the client sector match targetObject. Disabled spawners are
 * enabled first.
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
	public class DirectorSetSpawnerIntensityRelative : AbstractScenarioClassifierAction
	{
		[CsTagRef] public ScriptableObjectRef SpawnerIdentifier = default;

		[SerializeField] public CsObjectReference targetObject;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Invoke(Classifier.ClassifierContext context)
		{
			int targetScaledValue = CountMatchingObjectsInSector();

			Director.OutputInfo($"DirectorSetSpawnIntensityRelative for {SpawnerIdentifier}, targeting - {targetScaledValue}");

			foreach (Spawner spawner in GetAllSpawners(SpawnerIdentifier.ObjectRef))
			{
				if (spawner != null && !spawner.enabled)
				{
					spawner.Enable();
				}

				spawner.SetSpawnPoolCountOverride(targetScaledValue);
			}
		}

		/// <summary>
		/// Counts client-sector space objects equal to targetObject, scales the count by the game
		/// asset multiplier and rounds down. For example, 3 matches at 1.5 give 4.5, which floors
		/// to 4; no matches give 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CountMatchingObjectsInSector()
		{
			float numberFound = GameSessionSector.ClientSector.SpaceObjects.FindAll(targetObject.Equals).Count;
			return Mathf.FloorToInt(numberFound * SpaceManager.GameAssets.SpawnIntensityMultiplierPerSpaceObject);
		}
	}
}
