/*
 * Shows one loadout's module layout: its description, homunculus name and tooltip, and its slot
 * elements with module slots first. It also drives a select button whose text and style follow
 * whether the loadout is locked or is the one the current ship uses. Show attaches the slots and
 * may finish later through the ship inventory callback, which calls Selected. The select button
 * reports CurrentLoadout through OnSelected. Dispose undoes Show's attachments and resets the
 * button.
 */
using System;
using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Game.Player;
using UI.PowerTerminal;
using UI.ShipLoadoutTerminal;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UIElements;
using Debug = UnityEngine.Debug;

namespace UI.ShipLoadoutTerminal
{
    public class ModuleLayout : IDisposable
    {

        public const string RESOURCES_SLOT_STYLE = "slot-color__red";
        public const string MODULE_SLOT_STYLE = "slot-color__green";
        
        public const string SELECTED_BUTTON_STYLE = "select-displayer__selected";
        public const string LOCKED_BUTTON_STYLE = "select-displayer__locked";
        
        /// <summary>
        /// Plain delegate field; SelectClicked invokes it with CurrentLoadout when it is set.
        /// </summary>
        public Action<ShipLoadoutDataDef> OnSelected;
        public ShipLoadoutDataDef CurrentLoadout;

        public List<SlotVE> slots;
        public Label descriptionLabel;
        public Label homunculusLabel;
        public VisualElement homunculusDescription;
        public VisualElement moduleLayoutAnchor;
        public VisualElement selectedBackground;
        
        public Button selectButton;
        
        public ILocalizationProvider localization;
        public Clickable selectButtonClicker;

        public const string SELECTED_LOCALIZATION_KEY = "loadout_terminal_selected";
        public const string SELECT_LOCALIZATION_KEY = "loadout_terminal_select";

        public const string LOCKED_LOCALIZATION_KEY = "Locked";

        public void SelectClicked()
        {
            OnSelected?.Invoke(CurrentLoadout);
        }
        public void Show(ShipLoadout loadout, ShipLoadoutDataDef data)
        {
            CurrentLoadout = data;
            
            // A locked loadout gets a disabled button.
            selectButton.SetEnabled(Unlocked(CurrentLoadout));

            // Compare puts module slots ahead of the others; List.Sort is not stable, so order
            // within each group is not kept.
            slots.Sort(Compare);
            
            for(int i = 0; i < slots.Count; i++)
            {
                // The slots are added to the anchor in sorted order, which sets their order on
                // screen.
                moduleLayoutAnchor.Add(slots[i]);
            }
            
            
            descriptionLabel.text = data.Asset.Description;
            homunculusLabel.text = localization.GetLocalised(data.Asset.Homunculus.HomunculusName);
            homunculusDescription.tooltip = localization.GetLocalised(data.Asset.Homunculus.ToolTip);


            if (!Unlocked(CurrentLoadout))
            {
                // The locked text replaces the select text. Selected is not called, so the
                // selected background keeps its previous visibility.
                selectButton.text = localization.GetLocalised(LOCKED_LOCALIZATION_KEY);
            }
            else
            {
                // The current ship arrives through a callback. The loadout counts as selected when
                // the ship's loadout for this loadout's UniqueID is CurrentLoadout.
                PlayerManager.instance.localPlayer.behaviour.shipInventory.GetCurrentShip(s =>
                {
                    UniqueID currentID = loadout.UniqueID;

                    Selected(s.Context.ShipLoadout.GetLoadout(currentID) == CurrentLoadout);
                }, onFail: null);
            }
        }

        /// <summary>
        /// A loadout is usable when its asset needs no unlock or has been unlocked.
        /// </summary>
        public bool Unlocked(ShipLoadoutDataDef data)
        {
            return data.Asset.UnlockableBehaviour.UnlockType == UnlockType.None 
                   || data.Asset.UnlockableBehaviour.Unlocked;
        }

        /// <summary>
        /// A slot whose type categories include MODULE_SLOT_STYLE comes before one that does not.
        /// For example, comparing a module slot with a resource slot gives -1, and two slots of the
        /// same kind give 0.
        /// </summary>
        public int Compare(SlotVE a, SlotVE b)
        {
                var a_item = a.type.GetCategories().Contains(ModuleLayout.MODULE_SLOT_STYLE);
                var b_item = b.type.GetCategories().Contains(ModuleLayout.MODULE_SLOT_STYLE);

                if (a_item == b_item)
                    return 0;
                
                if (a_item )
                    return -1;

                return 1;
        }

        public void Selected(bool state)
        {
            // The background follows state even when there is no button.
            selectedBackground.visible = state;
            
            if (selectButton == null)
                return;
            
            if (state)
            {
                selectButton.text = localization.GetLocalised(SELECTED_LOCALIZATION_KEY);
                selectButton.AddToClassList(SELECTED_BUTTON_STYLE);
            }
            else
            {
                selectButton.text = localization.GetLocalised(SELECT_LOCALIZATION_KEY);
                selectButton.RemoveFromClassList(SELECTED_BUTTON_STYLE);
            }
        }

        /// <summary>
        /// Puts the button back in the unselected state and removes its click manipulator. It then
        /// detaches every slot and empties the list, so slots must be added again before the next
        /// Show.
        /// </summary>
        public void Dispose()
        {
            selectButton.text = localization.GetLocalised(SELECT_LOCALIZATION_KEY);
            selectButton.RemoveFromClassList(SELECTED_BUTTON_STYLE);
            selectButton.RemoveManipulator(selectButtonClicker);
            
            foreach (var slot in slots)
            {
                slot.RemoveFromHierarchy();
            }

            slots.Clear();

        }
    }
}
