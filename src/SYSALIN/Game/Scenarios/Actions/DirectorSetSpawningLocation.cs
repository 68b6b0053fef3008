/*
 * Points every spawner found for SpawnerIdentifier at a position from positioningConfig inside a
 * chosen sector, optionally with its own distribution settings. In local mode the sector comes
 * from the trigger's parents, in static mode from the configured DynamicSector, and otherwise it
 * falls back to the client sector. At scenario load, LoadDynamicContent checks that a static
 * sector is known to the scenario.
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
	public class DirectorSetSpawningLocation : AbstractScenarioClassifierAction, IDynamicScenarioLogic
	{
		[CsTagRef] public ScriptableObjectRef SpawnerIdentifier = default;

		[SerializeField] public SectorSelectionMode sectorMode;

		[SerializeField]
		public DynamicSector sector;

		[SerializeField] public PositioningConfig positioningConfig;

		[BoolToggleButtons("Override Distribution Settings", "Default Distribution Settings")]
		[SerializeField] public bool overrideDistributionSettings = false;

		[SerializeField] public DistributionSettings distributionSettings;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Invoke(Classifier.ClassifierContext context)
		{
			// Stays null for modes that are neither local nor static, which selects the client
			// sector below. A local trigger with no DynamicSector among its parents also leaves it
			// null.
			DynamicSector targetDynamicSector = null;
			if (sectorMode.IsLocal())
			{
				targetDynamicSector = context.Trigger.GetComponentInParent<DynamicSector>();
			}
			else if (sectorMode.IsStatic())
			{
				targetDynamicSector = sector;
			}

			GameSessionSector targetSector = targetDynamicSector == null ? GameSessionSector.ClientSector : targetDynamicSector.sector;
			foreach (Spawner spawner in GetAllSpawners(SpawnerIdentifier.ObjectRef))
			{
				// FindPosition is called once for each spawner, not once per Invoke. Null is
				// passed for the distribution settings unless the override toggle is on.
				spawner.SetSpawnLocationLogic(positioningConfig.FindPosition(context), targetSector,
					overrideDistributionSettings ? distributionSettings : null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadDynamicContent(IScenario scenario)
		{
			if (scenario is null)
			{
				throw new ArgumentNullException(nameof(scenario));
			}

			// A negative index from GetSectorOrderIndex means the scenario has no order for that
			// sector. This only logs a warning; loading goes on.
			if (sectorMode == SectorSelectionMode.Static && sector)
			{
				int matchedSectorIndex = scenario.GetSectorOrderIndex(sector.sector);
				if (matchedSectorIndex < 0)
				{
					Debug.LogWarning($"Found no matching sector index for sector {sector} while loading dynamic simulated content in event {GetType().Name} (checkpoint {scenario.GetActiveCheckpoint()}).");
				}
			}
		}
	}
}
