using System.Collections.Generic;
using UI.HUD;
using UI.Ping;
using UnityEngine.UIElements;
using UnityEngine;
using Gameplay;
using UI.Core;
using Gameplay.Mutators;
using Client.Player.Interactions;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace UI.Core
{
    /// <summary>
    /// Displays a list of Mutators from a given list of GUIDS
    /// </summary>
    public partial class MutatorsElementListVE : VisualElement
    {
        public const string MUTATOR_ICON_STYLE = "mutator-icon";

        public Dictionary<VisualElement, TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>> MutatorTooltips = new();
        public List<GUIDUnion> _listedMutatorGuids = new();
        public Dictionary<GUIDUnion, VisualElement> ListedMutators = new();

        /// <summary>
        /// The entries picked in this list, by mutator.
        /// </summary>
        public Dictionary<GUIDUnion, SelectableVE> _selectable = new();

        public int _selectableCount => _selectable.Count;

        /// <summary>
        /// Drops the mutator from the picked entries and takes its icon off the list.
        /// </summary>
        public void UnselectElement(GUIDUnion guid, SelectableVE element = null)
        {
            _selectable.Remove(guid);
            RemoveMutator(guid);
        }

        public void OnAttach(AttachToPanelEvent evt)
        {

        }

        public VisualElement AddMutator(GUIDUnion guid)
        {
            // SetupVE already adds the icon to this element, so the Add call below adds it a
            // second time.
            VisualElement icon = VEFactoryHelper.SetupVE<VisualElement>(this, "Mutator", MUTATOR_ICON_STYLE);
            MutatorData mutatorData = MutatorDataTable.Current.GetMutatorByGUID(guid);
            Add(icon);
            // Dictionary.Add throws if the GUID is already listed. Callers check
            // _listedMutatorGuids first.
            ListedMutators.Add(guid, icon);
            var sourceInfo = ContextInfo.Create(mutatorData.Icon, mutatorData.Name, mutatorData.ContextInfoDescription);
            var contextHoverData = new ContextHoverData { ContextInfo = sourceInfo.GetViewModel() };
            MutatorTooltips.Add(icon, new TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>(new ContextInfoTooltipVE(), contextHoverData));
            icon.AddManipulator(MutatorTooltips[icon]);
            return icon;
        }

        public void RemoveMutator(GUIDUnion guid)
        {
            // The icon is removed from the hierarchy, the tooltip unregistered and the GUID
            // dropped from _listedMutatorGuids, but the tooltip entry stays in MutatorTooltips.
            if (!ListedMutators.TryGetValue(guid, out var listed) || listed == null) return;

            ListedMutators[guid].RemoveFromHierarchy();
            MutatorTooltips[ListedMutators[guid]].UnregisterTooltip();
            ListedMutators.Remove(guid);
            _listedMutatorGuids.Remove(guid);
            return;
        }

        public void UpdateMutatorsList(ReadOnlyCollection<GUIDUnion> activeMutatorGuids)
        {
            //Remove vanished mutators
            for (int i = ListedMutators.Count - 1; i >= 0; i--)
            {
                var icon = ListedMutators.ElementAt(i);

                if (activeMutatorGuids.Contains(icon.Key)) continue;

                icon.Value.RemoveFromHierarchy();
                ListedMutators.Remove(icon.Key);
                // The tooltip is dropped from MutatorTooltips here without being unregistered.
                MutatorTooltips.Remove(icon.Value);
                _listedMutatorGuids.Remove(icon.Key);
            }

            //Add or Update listed mutators
            foreach (GUIDUnion guid in activeMutatorGuids)
            {
                // Presence is tracked by _listedMutatorGuids, so it must stay in step with
                // ListedMutators or the indexer below throws.
                if (!_listedMutatorGuids.Contains(guid))
                {
                    _listedMutatorGuids.Add(guid);
                    AddMutator(guid);
                    continue;
                }

                if (ListedMutators[guid] == null)
                {
                    //If tooltip/icon is null, add it back
                    AddMutator(guid);
                }
            }
        }

        public void UpdateMutatorsList(ReadOnlyCollection<Mutator> activeMutators)
        {
            //early out if no changes exist
            if (!HasDifference(activeMutators)) return;

            //Load a guid list from active mutators
            List<GUIDUnion> activeGuids = new();
            for (int i = 0; i < activeMutators.Count; i++)
            {
                activeGuids.Add(activeMutators[i].GUID);
            }

            //Update the list
            UpdateMutatorsList(activeGuids.AsReadOnly());
        }

        /// <summary>
        /// Returns true if the icons shown for one set of mutators is different from mutators provided
        /// </summary>
        public bool HasDifference(ReadOnlyCollection<Mutator> activeMutators)
        {
            // Different counts always mean a change, which lets the checks below assume equal
            // sizes.
            if (activeMutators.Count != ListedMutators.Count) return true;

            //Create list of guids from the mutators
            List<GUIDUnion> activeGuids = new();
            for (int i = 0; i < activeMutators.Count; i++)
            {
                activeGuids.Add(activeMutators[i].GUID);
            }

            //Enumerate over the active mutators
            for (int i = 0; i < activeGuids.Count; i++)
            {
                //If the active mutator isn't in the guid dict that's a difference
                if (!ListedMutators.ContainsKey(activeGuids[i])) return true;
            }

            //If the above conditions fail we can check for if they have different matching keys
            return !(activeGuids.Intersect(ListedMutators.Keys).Any());
        }
    }
}
