/*
 * Shows the stat modifiers of one cell module as pips in a container, one pip per stat hash, and
 * keeps them current as stats change. Setup subscribes to the module's own stat collection and
 * adds pips, including pips from child collections when asked. An applied or removed stat calls
 * OnSettingsChanged, which runs SetNewTarget on the same module to add new pips and dispose of
 * those whose stat is gone. Pips are sorted again after each change, and Dispose unsubscribes and
 * disposes of the pips.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Ship.Modules;
using Gameplay.Utilities;
using UI.Core;
using UnityEngine.UIElements;
using Object = UnityEngine.Object;

namespace UI.PilotHUD
{
	public partial class ModifierDisplayer : IDisposable
	{
		public VisualElement modifierContainer;

		public CellModule module;
		/// <summary>
		/// Keyed by stat hash; a hash met again in another collection keeps its first pip.
		/// </summary>
		public Dictionary<int, PipModifierVE> mods = new Dictionary<int, PipModifierVE>();
		public LabelSizer _labelSizer;
		/// <summary>
		/// Kept so that each subscription made by TrackStatCollection can be undone later.
		/// </summary>
		public List<StatTagCollection> trackedStatCollections = new List<StatTagCollection>();
		/// <summary>
		/// Rebuilds the tracking and adds pips for the new target, then drops pips whose hashes are
		/// not found in the target's collection tree. Returns early when there is no collection
		/// before or after.
		/// </summary>
		public void SetNewTarget(CellModule targetModule, bool includeChildStatCollections)
		{
			// get old stat collection
			StatTagCollection previousStatCollection = this.module == null ? null : this.module.statCollection;

			// Setup subscribes again and only adds pips for hashes not yet shown, so stale pips
			// remain until the pruning below.
			Setup(targetModule, includeChildStatCollections);
			
			StatTagCollection targetStatCollection = this.module == null ? null : this.module.statCollection;
			if (previousStatCollection == targetStatCollection && targetStatCollection == null)
				return;

			// Only the keys are used by GetModsToKeep; the values stay null.
			Dictionary<int, StatTagCollection> currentMods = new Dictionary<int, StatTagCollection>();
			foreach (var key in mods.Keys)
				currentMods.Add(key, null);

			// Compares pip keys (stat hashes) with the stat hashes in the target's collection tree.
			// Pips are kept only where the stat is still present.
			var modsToKeep = GetModsToKeep(currentMods, targetStatCollection, includeChildStatCollections);
			Dictionary<int, PipModifierVE> keptMods = new Dictionary<int, PipModifierVE>();

			// move all the mods that we dont want to keep to inpool;
			foreach (var kvp in mods)
			{
				// these are the mods we want to keep continuing to display
				if (modsToKeep.ContainsKey(kvp.Key))
				{
					keptMods.Add(kvp.Key, kvp.Value);
					continue;
				}

				kvp.Value.Dispose();
			}

			mods = keptMods;
			SortModifierContainer();
		}

		/// <summary>
		/// Keeps the modsToKeep keys whose hash appears, unskipped, in targetStats or, when
		/// includeChildStatCollections is set, in any collection beneath it; the returned values
		/// are always null. Example: pips {10, 20} against target hashes {20, 30} return {20}. A
		/// null targetStats returns an empty dictionary.
		/// </summary>
		public Dictionary<int, StatTagCollection> GetModsToKeep(Dictionary<int, StatTagCollection> modsToKeep, StatTagCollection targetStats, bool includeChildStatCollections)
		{
			Dictionary<int, StatTagCollection> targetStatsDictionary = new Dictionary<int, StatTagCollection>();
			
			// hash the target statcollection original
			if (targetStats != null)
				targetStatsDictionary.Add(targetStats.GetHashCode(), targetStats);
			
			// hash all the child
			if (targetStats != null && includeChildStatCollections)
			{
				// Breadth-first walk of subCollections; entries that are not a StatTagCollection
				// are ignored.
				Queue<StatTagCollection> queue = new Queue<StatTagCollection>();

				foreach (object o in targetStats.subCollections)
				{
					if(o is StatTagCollection statTagCollection)
						queue.Enqueue(statTagCollection);
				}

				while (queue.Count > 0)
				{
					var current = queue.Dequeue();
					targetStatsDictionary.Add(current.GetHashCode(), current);

					foreach (object o in current.subCollections)
					{
						if(o is StatTagCollection statTagCollection)
							queue.Enqueue(statTagCollection);
					}
				}
			}

			HashSet<int> targetStatHashes = new HashSet<int>();
			string showCategory = HSStatics.MainUI.ModuleUI_StatList;
			foreach (var collection in targetStatsDictionary.Values)
			{
				foreach (var stat in collection.modifiedCache)
				{
					// Uses the same Skip filter as Setup, so the kept hashes match the pips that
					// Setup would create.
					if (!Skip(stat, showCategory))
						targetStatHashes.Add(stat.hash);
				}
			}

			Dictionary<int, StatTagCollection> keysToKeep = new Dictionary<int, StatTagCollection>();

			foreach (var kvp in modsToKeep)
			{
				if(targetStatHashes.Contains(kvp.Key))
					keysToKeep.Add(kvp.Key, null);
			}
			
			return keysToKeep;
		}
		
		/// <summary>
		/// Unsubscribes from all tracked collections. Then it adds a pip for each unskipped stat in
		/// the module's own collection, sorts, and subscribes to that collection. A null module or
		/// collection logs and returns after unsubscribing, and existing pips are left in place.
		/// </summary>
		public void Setup(CellModule targetModule, bool includeChildStatCollections)
		{
			StopTracking();

			if (module != null)
				module = null;
			
			module = targetModule;

			StatTagCollection statTagCollection = null;
			
			if (module == null || (statTagCollection = module.statCollection) == null)
			{
				">>P<< Target module is either null, or its statTagCollection is null".Log();
				return;
			}

			string showCategory = HSStatics.MainUI.ModuleUI_StatList;
			
			var stats = statTagCollection.modifiedCache;
			for (int j = 0; j < stats.Length; j++)
			{
				var stat = stats[j];
				if (Skip(stat, showCategory))
					continue;

				if (mods.ContainsKey(stat.hash))
				{
					"Attempting to add a stat modifier that already exists in current hash.".Log();
					continue;
				}

				var popup = HSStatics.GetModifier();
				popup.SetStat(stat);
				modifierContainer.Add(popup);

				mods.Add(stat.hash, popup);
			}
			
			SortModifierContainer();

			UntrackAllStatCollections();
			// Only the module's own collection is subscribed; child collections supply pips but
			// are not tracked.
			TrackStatCollection(statTagCollection);

			if (includeChildStatCollections)
			{
				AddChildCollectionStatsRecursively(statTagCollection, module);
			}
		}

		public void TrackStatCollection(StatTagCollection targetStats)
		{
			trackedStatCollections.Add(targetStats);
			targetStats.onStatRemoved += OnSettingsChanged;
			targetStats.onStatApplied += OnSettingsChanged;
		}

		public void UntrackStatCollection(StatTagCollection targetStats)
		{
			trackedStatCollections.Remove(targetStats);
			targetStats.onStatRemoved -= OnSettingsChanged;
			targetStats.onStatApplied -= OnSettingsChanged;
		}

		public void UntrackAllStatCollections()
		{
			for (int i = trackedStatCollections.Count - 1; i >= 0; i--)
			{
				UntrackStatCollection(trackedStatCollections[i]);
			}
		}

		/// <summary>
		/// Adds pips for unskipped stats in childCollection that are not yet in mods, then recurses
		/// into each sub-collection. cellModule only ends the walk when it tests false.
		/// </summary>
		public void AddChildCollectionStatsRecursively(StatTagCollection childCollection, CellModule cellModule)
		{
			if (!cellModule || childCollection == null)
				return;

			string showCategory = HSStatics.MainUI.ModuleUI_StatList;
			
			var stats = childCollection.modifiedCache;

			for (int j = 0; j < stats.Length; j++)
			{
				var stat = stats[j];
				if (Skip(stat, showCategory))
					continue;

				if(mods.ContainsKey(stat.hash))
					continue;

				var popup = HSStatics.GetModifier();
				popup.SetStat(stat);
				modifierContainer.Add(popup);
				
				mods.Add(stat.hash, popup);
			}
			
			SortModifierContainer();
			
			if(childCollection.subCollections.Count == 0)
				return;

			foreach (var subCollection in childCollection.subCollections)
			{
				// A sub-collection that is not a StatTagCollection becomes null, and that call
				// returns at once.
				AddChildCollectionStatsRecursively(subCollection as StatTagCollection, cellModule);
			}
		}

		/// <summary>
		/// Targets the same module again so the pips match its current stats; CanSortStats decides
		/// whether child collections are included.
		/// </summary>
		public void OnSettingsChanged()
		{
			if (HSStatics.CanSortStats)
				SetNewTarget(module, true);
			else
				SetNewTarget(module, false);
		}

		public void OnExtendedInfoToggle(bool show)
		{
			OnSettingsChanged();
		}

		public void Update()
		{
			if(module == null)
				return;
			
			foreach (var mod in mods)
			{
				mod.Value.Update();
			}
		}

		public void SortModifierContainer()
		{
			// Adding an existing child again moves it to the end, so adding all the children in
			// sorted order leaves the container in that order. The copy avoids iterating the
			// children while they move.
			List<VisualElement> visualElements = new List<VisualElement>(modifierContainer.Children());
			
			// Additive comes before non-additive, then positive before negative, then the larger
			// value first. For example, two additive positive pips with values 5 and 2 end up as
			// 5, then 2.
			visualElements.Sort((a, b) =>
			{
				if(a == null || b == null)
					return 0;

				var aMod = (a as PipModifierVE)._statModifier;
				var bMod = (b as PipModifierVE)._statModifier;

				if (aMod.isAdditive != bMod.isAdditive)
				{
					if (aMod.isAdditive)
						return -1;
					
					return 1;
				}

				if (aMod.isPositive != bMod.isPositive)
				{
					if (aMod.isPositive)
						return -1;
				
					return 1;
				}
				return bMod.value.CompareTo(aMod.value);
			});

			foreach (VisualElement visualElement in visualElements)
				modifierContainer.Add(visualElement);
		}

		public void StopTracking()
		{
			UntrackAllStatCollections();
		}

		public void Dispose()
		{
			// Unsubscribes first, so no stat event can target the module again while the pips are
			// being disposed.
			StopTracking();
			module = null;
			
			foreach (var VARIABLE in mods)
				VARIABLE.Value.Dispose();
		}
	}
}
