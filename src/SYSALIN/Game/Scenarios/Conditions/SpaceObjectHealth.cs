/*
 * A condition that becomes triggered when an object matching objectReference drops to or below
 * hitPointsThreshold. Activate subscribes to health changes and Deactivate unsubscribes. Each
 * change at or under the threshold is traced back to its orbit object by scanning every sector.
 * The object is then filtered by sector mode and matched against objectReference before
 * IsTriggered is set. LoadDynamicContent only warns about a static sector the scenario does not
 * know.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using UnityEngine;
using SYSALIN.Game.SpaceObjects;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios.Conditions
{
	[Serializable]
	public class SpaceObjectHealth : AbstractScenarioClassifierCondition, IDynamicScenarioLogic
	{
		[SerializeField] public CsObjectReference objectReference;
		/// <summary>
		/// Hit-point level at or below which a change is examined; the default is 100.
		/// </summary>
		[SerializeField] public float hitPointsThreshold = 100.0f;
		[SerializeField] public SectorPropertyMode sectorMode;
		public DynamicSector dynamicSector;

		[Space, SerializeField] public bool TriggerStaysTrue = false;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Activate()
		{
			EventBus.SpaceObjectList.OnSpaceObjectHealthChanged += OnHitPointsChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Deactivate(bool gracefulShutdown)
		{
			EventBus.SpaceObjectList.OnSpaceObjectHealthChanged -= OnHitPointsChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Validate()
		{
			base.Validate();

			if (objectReference == null)
			{
				throw new Exception("You must have an object for the SpaceObjectHealth condition to track");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnHitPointsChanged(IDamageable damageable, float value)
		{
			// A value equal to the threshold passes: with the default of 100, a change to 100 is
			// checked and a change to 100.5 is ignored.
			if (value > hitPointsThreshold)
			{
				return;
			}

			// Only the damaged object is checked, in whichever sector holds it.
			foreach (GameSessionSector gameSessionSector in GameManager.State.Sectors.AsReadOnly())
			{
				foreach (OrbitObject orbitObject in gameSessionSector.SpaceObjects)
				{
					// Components are compared by reference, so only the object that owns this
					// IDamageable goes on.
					if (orbitObject.GetComponent<IDamageable>() != damageable)
					{
						continue;
					}

					TriggerIfTypeMatches(orbitObject, gameSessionSector);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TriggerIfTypeMatches(IOrbitObject orbitObject, GameSessionSector sector)
		{
			// The sector passes if sectorMode is None, if it is the configured static sector, or
			// if the active checkpoint's LocalSectorMode equals sectorMode and that checkpoint
			// contains the sector. For example, Static mode on sector A, with the checkpoint in
			// another mode, rejects an object in sector B.
			bool isCorrectStaticSector = dynamicSector && sectorMode == SectorPropertyMode.Static && dynamicSector.sector == sector;

			bool isDynamicSector = scenario.GetActiveCheckpoint() is
			{
			} checkpoint && sectorMode == checkpoint.LocalSectorMode;
			bool isCorrectDynamicSector = isDynamicSector && scenario.GetActiveCheckpoint().ContainsGameSessionSector(sector);

			if (!isCorrectStaticSector && sectorMode != SectorPropertyMode.None && !isCorrectDynamicSector)
			{
				return;
			}

			// Objects that are not AbstractCloneStarObject reach TryPromoteObject as null. A null
			// result means no match, and nothing changes.
			if (objectReference.TryPromoteObject(orbitObject as AbstractCloneStarObject) is not
			{
			} promotionResult)
			{
				return;
			}

			// A match sets IsTriggered whether or not TriggerStaysTrue is set.
			if (TriggerStaysTrue)
			{
				IsTriggered = true;
			}
			else
			{
				IsTriggered = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
		{
			if (scenario is null)
			{
				throw new ArgumentNullException(nameof(scenario));
			}

			if (sectorMode == SectorPropertyMode.Static && dynamicSector)
			{
				int matchedSectorIndex = scenario.GetSectorOrderIndex(dynamicSector.sector);
				if (matchedSectorIndex < 0)
				{
					Debug.LogWarning($"Found no matching sector index for sector {dynamicSector.sector} while loading dynamic simulated content in event {GetType().Name} (checkpoint {scenario.GetActiveCheckpoint()}).");
				}
			}
		}
	}
}
