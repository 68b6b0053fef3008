/*
 * Orders each selected ship to roam within Distance of a position from positioningConfig, but only
 * once a DynamicSector is known. In local mode the sector is looked up from the trigger on every
 * command; otherwise the configured sector is used. LoadDynamicContent warns at load time when a
 * static sector is unknown to the scenario.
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
	public class SendAICommandRoamAroundPosition : SendAICommand, IDynamicScenarioLogic
	{
		public SectorSelectionMode sectorMode;
		public DynamicSector sector;
		public PositioningConfig positioningConfig;
		public float Distance = 0f;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context)
		{
			if (sectorMode.IsLocal())
			{
				// Overwrites the serialized field, so the last trigger's sector stays there for
				// later calls. Inactive parents are searched as well.
				sector = context.Trigger.GetComponentInParent<DynamicSector>(true);
			}

			// The sector only acts as a guard here; the command itself receives only the position
			// and Distance.
			if (sector == null)
			{
				throw new Exception($"{GetType().Name}: has no dynamic sector assigned!");
			}

			ai.SendCommand(new CommandRoamAroundPosition(true, positioningConfig.FindPosition(context), Distance));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
		{
			if (scenario is null)
			{
				throw new ArgumentNullException(nameof(scenario));
			}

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
