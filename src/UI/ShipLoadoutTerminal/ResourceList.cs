/*
 * Lists, in a ListView, the resources a ship loadout needs for crafting, each with a hover
 * tooltip. Show turns the loadout's required resources into view models sorted by localized name
 * and hands them to the list. MakeItem builds a row from the prefab, and BindItem fills the row's
 * text and tooltip by index into that sorted list. Tooltip manipulators live in _manipulators,
 * keyed by row element, and Dispose detaches them.
 */
using System;
using System.Collections.Generic;
using Client.Player.Interactions;
using ResourceAssets;
using UI;
using UI.Core;
using UI.PowerTerminal;
using UI.ShipLoadoutTerminal;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Localization;
using UnityEngine.Localization.Tables;
using UnityEngine.UIElements;
using SYSALIN.Client.Player.Interactions;

namespace UI.ShipLoadoutTerminal
{
    public class ResourceList : IDisposable
    {
        public VisualElement resourcesPanel;
        public ListView entryList;
        public List<ContextInfoViewModel> resources;
        /// <summary>
        /// When true, rows show the definition's description; when false, they show the name with a
        /// count.
        /// </summary>
        public bool showHomunculusDesc = true;
        /// <summary>
        /// BindItem reads each row's manipulator from here, so a row must be registered before it
        /// is bound.
        /// </summary>
        public Dictionary<VisualElement, TooltipManipulatorBase<ContextInfoTooltipVE, ContextHoverData>> _manipulators;
        public VisualTreeAsset listPrefab;
        public VisualElement MakeItem()
        {
            VisualElement entry = listPrefab.Instantiate();
            VisualElement resourcesIcon = entry.Q<VisualElement>("icon");
            
            resourcesIcon.AddToClassList("slot");
            resourcesIcon.AddToClassList("slot-color__red");
            
            // Offsets the icon background by -40 from the top edge.
            resourcesIcon.style.backgroundPositionY = new StyleBackgroundPosition(new BackgroundPosition(BackgroundPositionKeyword.Top, -40));
            // Sizes are 60% of 123 by 133, that is, 73.8 by 79.8.
            resourcesIcon.style.width  = 123 * .6f;
            resourcesIcon.style.height = 133 * .6f;

            return entry;
        }

        public void BindItem(VisualElement item, int index)
        {
            var label = item.Q<Label>("label");
            var icon = item.Q<VisualElement>("icon");

            // The dictionary indexer throws KeyNotFoundException when the row has no manipulator.
            var manager = _manipulators[item];
            // Zero transition duration and delay make the tooltip change without animation.
            manager.tooltipDrawer.Style.transitionDuration = new List<TimeValue>(){new (0)};
            manager.tooltipDrawer.Style.transitionDelay = new List<TimeValue>(){new (0)};
            // resourcesPanel is reassigned to the icon's third ancestor on every bind.
            resourcesPanel = icon.parent.parent.parent;
            var data = resources[index];
            
            // A count of 1 shows the bare name; any other count follows the name in parentheses,
            // coloured orange.
            if(showHomunculusDesc)
                label.text = data.Def.Description;
            else
                label.text = (data.Count == 1) ? data.Def.Name : $"{data.Def.Name} (<color=orange>{data.Count}"+"</color>)";
            
            // The title and body are cleared before filling, since ListView reuses row elements,
            // and their tooltips, between binds.
            manager.tooltipDrawer.Tooltip.titleContainer.Clear();
            if(data.GetContextInfo().name == "") manager.tooltipDrawer.Tooltip.titleContainer.Add(new Label(data.LocalizedName));
            else manager.tooltipDrawer.Tooltip.titleContainer.Add(new Label(data.LocalizedName));
            
            manager.tooltipDrawer.Tooltip.bodyContainer.Clear();
            manager.tooltipDrawer.Tooltip.bodyContainer.Add(new Label(data.LocalizedDescription));
        }

        public void Show(ShipLoadout loadout)
        {
            // A new list on each call; the previous list is not changed.
            resources = new List<ContextInfoViewModel>();
            foreach(var r in loadout.GetRequiredResourcesToCraft())
            {
                resources.Add(ContextInfoViewModel.FromContextInfo(r));
            }
            // Culture-aware order by localized name; BindItem indexes into this sorted order.
            resources.Sort((x, y) => x.Def.LocalizedName.CompareTo(y.Def.LocalizedName));

            for (int i = 0; i < entryList.childCount; i++)
            {
                // Children are looked up by their index as a name; a child with no such name
                // returns null here and is skipped.
                var child = entryList.Q(i.ToString());
                if (child == null)
                    continue;
                child.style.unityTextAlign = new StyleEnum<TextAnchor>(TextAnchor.MiddleLeft);
                var labelOpt = child.Q<Label>("label");
                if(labelOpt != null && showHomunculusDesc)
                    labelOpt.style.unityTextAlign = new StyleEnum<TextAnchor>(TextAnchor.MiddleLeft);
            }
            
            // The new source is applied with Rebuild, followed by Refresh.
            entryList.animationEnabled = true;
            
            entryList.itemsSource = resources;
            entryList.Rebuild();
            entryList.Refresh();
        }

        public void Dispose()
        {
            // Detaches each stored manipulator from its element; the dictionary itself is not
            // emptied.
            foreach (var manipulator in _manipulators)
            {
                manipulator.Key.RemoveManipulator(manipulator.Value);
            }
        }
    }
}
