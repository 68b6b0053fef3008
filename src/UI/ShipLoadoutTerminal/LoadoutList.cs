/*
 * Wraps a ScrollList of ship loadout definitions. It keeps the last source list, re-raises the
 * list's entry clicks as OnEntryClicked, and selects entries by definition or by index. Each
 * selection method clears the list's selection before adding one entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Hub;
using ResourceAssets;
using UI.Core;
using UI.Core.Audio;
using UI.PowerTerminal;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UIElements;

namespace UI.ShipLoadoutTerminal
{
    public class LoadoutList : IDisposable
    {
        public event Action<ShipLoadoutDataDef> OnEntryClicked;

        public const string SELECT_STYLE = "unity-collection-view__item--selected";
        public const string PICK_STYLE = "list-item__active";
        
        public List<ShipLoadoutDataDef> loadouts;
        public Label header;
        public ShipLoadoutDataDef pickedLoadout;

        public ScrollList<ShipLoadoutDataDef> list;

        public bool IgnoreRankRequirements = false;

        public void OnShipElementSelected(GUIDUnion ship)
        {
        }

        public void EntryClicked(ShipLoadoutDataDef obj)
        {
            // Null-conditional, so a click with no subscribers does nothing.
            OnEntryClicked?.Invoke(obj);
        }

        public bool Contains(ShipLoadoutDataDef loadout)
        {
            // loadouts is null until SetSource runs, so nothing counts as contained before then.
            if(loadouts == null)
                return false;
            
            return loadouts.Contains(loadout);
        }

        public void Relocalize(Locale obj)
        {
            // Rebinds every entry of the current source so its element takes up the new locale's
            // text.
            for (int i = 0; i < list.Source.Count; i++)
            {
                BindItem(list.GetItem(list.Source[i]), list.Source[i]);
            }
        }

        public void BindItem(VisualElement item, ShipLoadoutDataDef loadout)
        {
            item.BindItem(loadout);
        }
        
        public void SetSource(List<ShipLoadoutDataDef> loadouts)
        {
            this.loadouts = loadouts;

            list.SetSource(loadouts);
            
            list.RefreshItems();
        }

        public void ChangeSelection(ShipLoadoutDataDef def)
        {
            list.ClearSelection();

            list.AddToSelection(def);
        }

        public void SetSelection(ShipLoadoutDataDef def)
        {
            if (def == null)
                return;
            
            // A definition not yet in the source is appended first, so the selection has an entry
            // to land on.
            if (!list.Source.Contains(def))
            {
                list.AddSingleItem(def);
            }
            
            list.ClearSelection();

            list.AddToSelection(def);
        }

        public void SetSelection(int index)
        {
            list.ClearSelection();
            
            list.AddToSelection(index);
            
            // The index overload refreshes the items afterwards; the definition overload does not.
            list.RefreshItems();
        }

        public void SetPick(ShipLoadoutDataDef def)
        {
        }

        /// <summary>
        /// Returns 0 for every pair, so used as a comparer it treats all loadouts as equal.
        /// </summary>
        public int Sort(ShipLoadoutDataDef a, ShipLoadoutDataDef b)
        {
            return 0;
        }

        public void Dispose()
        {
            
        }
    }
}
