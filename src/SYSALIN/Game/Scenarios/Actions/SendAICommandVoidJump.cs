/*
 * Orders each selected ship to jump into the GameSessionSector of the configured DynamicSector.
 * The destination point comes from positioningConfig, or is Vector3.zero when that config is left
 * at its default. A missing sector aborts with an exception. LoadDynamicContent warns when a
 * static-mode sector is unknown to the scenario.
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
	public class SendAICommandVoidJump : SendAICommand, IDynamicScenarioLogic
	{
		/// <summary>
		/// Read only by LoadDynamicContent; SendSpecializedCommand always uses the sector field as
		/// it stands.
		/// </summary>
		public SectorSelectionMode sectorMode;
		public DynamicSector sector;
		[SerializeField] public PositioningConfig positioningConfig;

		public bool ChargedUpComplete = false;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SendSpecializedCommand(NpcAI ai, Classifier.ClassifierContext context)
		{
			if (sector == null)
			{
				throw new Exception($"{GetType().Name}: has no dynamic sector assigned!");
			}

			// A default PositioningConfig is treated as unset and gives Vector3.zero instead of
			// calling FindPosition.
			ai.SendCommand(new CommandVoidJump(sector.sector, positioningConfig.Equals(default(PositioningConfig)) ? Vector3.zero : positioningConfig.FindPosition(context)));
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
