/*
 * A condition that becomes triggered when an object matching one of validObjects is added to a
 * sector or moves between sectors, as sectorAction chooses. Activate subscribes only to the event
 * for that choice. The added path checks the destination sector. The changed path checks both
 * destination and origin, each against its own mode and DynamicSector, and both paths end in
 * TriggerIfTypeMatches. LoadDynamicContent runs the same load-time sector check for the
 * destination and origin settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;
using static SYSALIN.Game.Scenarios.Conditions.SpaceObjectSectorAction;

namespace SYSALIN.Game.Scenarios.Conditions
{
	[Serializable]
	public class SpaceObjectSectorAction : AbstractScenarioClassifierCondition, IDynamicScenarioLogic
	{
		[SerializeField] public List<CsObjectReference> validObjects = default;
		[SerializeField] public SectorChangeAction sectorAction;
		[SerializeField] public SectorPropertyMode sectorMode;
		[SerializeField] public DynamicSector dynamicSector;
		[SerializeField] public SectorPropertyMode fromSectorMode;
		[SerializeField] public DynamicSector fromDynamicSector;

		[Space, SerializeField] public bool triggerStaysTrue = false;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Activate()
		{
			// Only the event that matches sectorAction is subscribed; any other value subscribes
			// nothing.
			switch (sectorAction)
			{
				case SectorChangeAction.Added:
					EventBus.OnSpaceObjectAdded += OnOrbitObjectAdded;
					break;
				case SectorChangeAction.Changed:
					EventBus.Get<IOrbitObjectListener>().OnSpaceObjectSectorChanged += OnOrbitObjectSectorChanged;
					break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Deactivate(bool gracefulShutdown)
		{
			// The added handler is always removed. Removing a delegate that was never added leaves
			// a C# event unchanged, so in Changed mode this line has no effect.
			EventBus.OnSpaceObjectAdded -= OnOrbitObjectAdded;
			if (sectorAction == SectorChangeAction.Changed)
				EventBus.Get<IOrbitObjectListener>().OnSpaceObjectSectorChanged -= OnOrbitObjectSectorChanged;
			base.Deactivate(gracefulShutdown);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Validate()
		{
			base.Validate();

			// Only null is rejected; an empty list passes here but can never match.
			if(validObjects == null)
			{
				throw new Exception("You must provide identifiers for at least one orbit object");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnOrbitObjectAdded(GameSessionSector toSector, OrbitObject orbitObject)
		{
			TriggerIfTypeMatches(orbitObject, toSector);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnOrbitObjectSectorChanged(OrbitObject orbitObject, GameSessionSector fromSector, GameSessionSector toSector)
		{
			Debug.Log($"Checking { orbitObject} from sector { fromSector } to { toSector }");

			// Destination filter: None accepts any sector, Static needs dynamicSector's sector,
			// and a mode equal to the active checkpoint's LocalSectorMode needs a sector that the
			// checkpoint contains.
			bool isCorrectStaticSector = dynamicSector && sectorMode == SectorPropertyMode.Static && dynamicSector.sector == toSector;
			bool isDynamicSector = scenario.GetActiveCheckpoint() is { } checkpoint && sectorMode == checkpoint.LocalSectorMode;
			bool isCorrectDynamicSector = isDynamicSector && scenario.GetActiveCheckpoint().ContainsGameSessionSector(toSector);

			if (!isCorrectStaticSector && sectorMode != SectorPropertyMode.None && !isCorrectDynamicSector)
			{
				return;
			}

			// The same three-way test applied to the origin, using fromSectorMode and
			// fromDynamicSector; None accepts any origin.
			bool isCorrectStaticFromSector = fromDynamicSector && fromSectorMode == SectorPropertyMode.Static && fromDynamicSector.sector == fromSector;
			bool isDynamicFromSector = scenario.GetActiveCheckpoint() is { } fromCheckpoint && fromSectorMode == fromCheckpoint.LocalSectorMode;
			bool isCorrectDynamicFromSector = isDynamicFromSector && scenario.GetActiveCheckpoint().ContainsGameSessionSector(fromSector);

			if (!isCorrectStaticFromSector && fromSectorMode != SectorPropertyMode.None && !isCorrectDynamicFromSector)
			{
				return;
			}

			// TriggerIfTypeMatches repeats the destination filter, which gives the same answer it
			// gave above.
			TriggerIfTypeMatches(orbitObject, toSector);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TriggerIfTypeMatches(IOrbitObject orbitObject, GameSessionSector sector)
		{
			bool isCorrectStaticSector = dynamicSector && sectorMode == SectorPropertyMode.Static && dynamicSector.sector == sector;
			bool isDynamicSector = scenario.GetActiveCheckpoint() is { } checkpoint && sectorMode == checkpoint.LocalSectorMode;
			bool isCorrectDynamicSector = isDynamicSector && scenario.GetActiveCheckpoint().ContainsGameSessionSector(sector);

			if (!isCorrectStaticSector && sectorMode != SectorPropertyMode.None && !isCorrectDynamicSector)
			{
				return;
			}

			// Every reference is tried even after a match; each further match simply sets
			// IsTriggered again.
			foreach (CsObjectReference csObjectReference in validObjects)
			{
				if (csObjectReference.TryPromoteObject(orbitObject as AbstractCloneStarObject) is not
				    { } promotionResult)
					continue;

				// A match sets IsTriggered to true whether or not triggerStaysTrue is set.
				if (triggerStaysTrue)
				{
					IsTriggered = true;
				}
				else
				{
					IsTriggered = true;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
		{
			if (scenario == null)
			{
				throw new ArgumentNullException(nameof(scenario));
			}

			// For example, with the destination Static on sector A and the origin None, a warning
			// appears only if A has no order index in the scenario.
			LoadSectorContent(sectorMode, dynamicSector, scenario);
			LoadSectorContent(fromSectorMode, fromDynamicSector, scenario);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadSectorContent(SectorPropertyMode mode, DynamicSector sector, IScenario scenario)
		{
			if (mode == SectorPropertyMode.Static && sector)
			{
				int matchedSectorIndex = scenario.GetSectorOrderIndex(sector.sector);
				if (matchedSectorIndex < 0)
				{
					Debug.LogWarning($"Found no matching sector index for sector {sector} while loading dynamic simulated content in event {GetType().Name} (checkpoint {scenario.GetActiveCheckpoint()}).");
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetDescription()
		{
			// The text is fixed and does not reflect validObjects, sectorAction or the sector
			// settings.
			string _description = $"Triggers when a [Space Craft] enters the area around [Some Object]";

			_description = _description.Replace("[Some Object]", "some object");
			_description = _description.Replace("[Space Craft]", "Ally Space Craft");
			return _description;
		}

		/// <summary>
		/// Stored as a byte, with Added as 0 and Changed as 1.
		/// </summary>
		public enum SectorChangeAction : byte
		{
			Added,
			Changed,
		}
	}
}
