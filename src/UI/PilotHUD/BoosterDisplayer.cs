/*
 * Shows one HUD gizmo per thruster booster, kept in a dictionary keyed by booster so later updates
 * and removals find the same element. Adding a booster clones the prefab into the container and
 * sets its first state. While logic is set, Update writes each booster's remaining cooldown into
 * its gizmo. Removal and Dispose detach gizmos from the display.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Ship.Modules;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
	public partial class BoosterDisplayer : VisualElement, IDisposable
	{
		public VisualElement container;
		public Dictionary<ThrusterBooster, BoosterVE> boosters = new Dictionary<ThrusterBooster, BoosterVE>();
		public ThrusterBoosterController logic;
		public VisualTreeAsset boosterPrefab;

		public void SpawnGizmo(ThrusterBooster booster)
		{
			var gizmoVe = boosterPrefab.CloneTree().Q<BoosterVE>("Booster");
			container.Add(gizmoVe);
			gizmoVe.target = booster.transform;

			// Dictionary.Add throws if the booster is already shown, so each booster must be added
			// only once between removals.
			boosters.Add(booster, gizmoVe);
			
			UpdateBooster(booster);
		}

		public void UpdateBooster(ThrusterBooster obj)
		{
			if (boosters.TryGetValue(obj, out var result))
			{
				// A booster that can boost shows full progress (1); any other shows empty progress
				// (0).
				result.SetProgress(obj.CanBoost ? 1f : 0);
				result.SetVisibility(obj.ShouldShowGizmo);
			}
		}

		public void Update(float normalizedtime)
		{
			if(logic is null)
				return;

			foreach (var VARIABLE in boosters)
			{
				VARIABLE.Value.SetProgress(VARIABLE.Key.RemainingCooldown);
			}
		}

		public void Dispose()
		{
			container?.RemoveFromHierarchy();
			container?.Clear();
			boosters.Clear();
		}

		public void BoosterAdded(ThrusterBooster addedBooster)
		{
			SpawnGizmo(addedBooster);
		}
		
		public void BoosterRemoved(ThrusterBooster removedBooster)
		{
			if (!boosters.Remove(removedBooster, out var result))
				return;
			
			result.RemoveFromHierarchy();
		}
	}
}
