/*
 * Builds the ship selector: one button per available loadout, each carrying that loadout's ship
 * GUID, and shows in the LoadoutList only the loadouts of the chosen ship. SetLoadouts sorts the
 * given loadouts by GUID, replaces all entry buttons, then acts as if the requested ship was
 * clicked. A click filters availableLoadouts by ship, hands the result to the LoadoutList and
 * activates every entry with that ship GUID. shipListed remembers the shown ship for
 * RefreshLoadouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using UI.Core;
using UI.Core.Audio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace UI.ShipLoadoutTerminal
{
    public class ShipLoadoutList : IDisposable
    {
        /// <summary>
        /// The ship whose loadouts are shown; set by ShipListSelected and read by RefreshLoadouts.
        /// </summary>
        public GUIDUnion shipListed;
        public VisualElement shipEntryContainer;
        public LoadoutList loadouts;
        public List<ShipLoadoutDataDef> availableLoadouts;
        public List<ShipEntry> ShipEntries;

        public event Action<ShipLoadoutDataDef> OnEntrySelected;

        public bool IgnoreRankRequirements = false;
        
        public GUIDUnion ShipListed
        {
            get => shipListed;

            set => shipListed = value;
        }

        public void EntrySelected(ShipLoadoutDataDef def)
        {
            if (def == null)
                return;

            loadouts.ChangeSelection(def);
        }

        /// <summary>
        /// ShipEntries must be non-null before this runs, as the old entries are iterated to detach
        /// them.
        /// </summary>
        public void SetLoadouts(List<ShipLoadoutDataDef> availableLoadouts, GUIDUnion ship)
        {

            this.availableLoadouts = availableLoadouts;
            
            // Sorts the caller's list in place, since the same list object is kept.
            this.availableLoadouts.Sort((a, b) => a.GUID.CompareTo(b.GUID));
            
            foreach (var entry in ShipEntries)
            {
                // Removes the click callback from each old entry before the entries are dropped.
                entry.OnClicked -= OnShipEntryClicked;
            }
            
            ShipEntries.Clear();

            shipEntryContainer.Clear();

            // One entry per loadout, not per ship, so two loadouts of the same ship give two
            // buttons with the same GUID, and both are activated together.
            for (int i = 0; i < availableLoadouts.Count; i++)
            {
                var loadoutDef = availableLoadouts[i];
                var entry = new ShipEntry();
                        
                ShipEntries.Add(entry);
                        
                
                var shipGuid = loadoutDef.ShipGuid;
                // Buttons are named by loadout index, for example Ship_0, Ship_1.
                entry.Selectable = new SelectableVE() { name = $"Ship_{i.ToString()}" };
                Debug.Log(i.ToString());
                entry.Selectable.Init_SingleButton("select-displayer__small shiplist-btn");
                entry.Selectable.SetPadding( 10, 0, 5, 0 );
                        
                entry.Icon = new VisualElement();
                entry.Icon.style.width =  54;
                entry.Icon.style.height =  28;
                entry.Icon.style.backgroundScaleMode = ScaleMode.ScaleToFit;
                entry.ShipGuid = shipGuid;
                // Clicks go from the selectable to entry.Clicked, which passes the entry's ship
                // GUID to OnShipEntryClicked.
                entry.OnClicked = OnShipEntryClicked;
                entry.Selectable.OnClick = entry.Clicked;
                entry.Selectable.TabBehavior = true;
                entry.Selectable.Add(entry.Icon);
                shipEntryContainer.Add(entry.Selectable);

            }
            
            // Shows the requested ship's loadouts and activates its entries, as though it had been
            // clicked.
            OnShipEntryClicked(ship);
        }

        public void OnShipEntryClicked(GUIDUnion ship)
        {
            // Keeps the available loadouts whose ship GUID equals the clicked one, in GUID order.
            List<ResourceAssets.ShipLoadoutDataDef> newLoadouts = new List<ResourceAssets.ShipLoadoutDataDef>();
            foreach(var c in availableLoadouts)
            {
                if(c.ShipGuid.Equals(ship))
                {
                    newLoadouts.Add(c);
                }
            }
            loadouts.SetSource(newLoadouts);

            ShipListSelected(ship);
        }

        /// <summary>
        /// Same filter as OnShipEntryClicked, but for the stored ship and without changing which
        /// entries are activated.
        /// </summary>
        public void RefreshLoadouts()
        {
            List<ResourceAssets.ShipLoadoutDataDef> newLoadouts = new List<ResourceAssets.ShipLoadoutDataDef>();
            foreach(var c in availableLoadouts)
            {
                if(c.ShipGuid.Equals(shipListed))
                {
                    newLoadouts.Add(c);
                }
            }
            loadouts.SetSource(newLoadouts);
        }

        public void ShipListSelected(GUIDUnion ship)
        {
            ShipListed = ship;
            foreach(var entry in ShipEntries)
            {
                entry.SetActivated(entry.ShipGuid.Equals(ship));
            }
        }

        public void LoadoutPicked(ShipLoadoutDataDef def)
        {
            loadouts.SetPick(def);
        }

        public void Select(ShipLoadoutDataDef def)
        {
            loadouts.SetSelection(def);
        }

        public void SetIgnoreRankRequirements(bool ignoreRank)
        {
            IgnoreRankRequirements = ignoreRank;
            // The flag is kept in step on this list and on its LoadoutList.
            loadouts.IgnoreRankRequirements = ignoreRank;
        }
        public void Dispose()
        {
            // Detaches the click callbacks and disposes the LoadoutList; the entry buttons stay in
            // their container.
            foreach (var entry in ShipEntries)
            {
                entry.OnClicked -= OnShipEntryClicked;
            }
            
            loadouts.Dispose();
        }

        public bool ContainsLoadout(ShipLoadoutDataDef loadoutDef)
        {
            return loadouts.Contains(loadoutDef);
            
        }
    }

    public class ShipEntry : IDisposable
    {
        public SelectableVE Selectable;
        public VisualElement Icon;
        public GUIDUnion ShipGuid;
        
        public Action<GUIDUnion> OnClicked;

        public void Clicked()
        {
            // Invoked without a null check, so OnClicked must be set before the button can be
            // clicked.
            OnClicked(ShipGuid);
        }

        public void SetEnabled(bool enabled)
        {
        }

        public void SetActivated(bool activated)
        {

            Selectable.SetActivated(activated);
        }

        public void OnShipElementSelected(GUIDUnion shipGuid)
        {
        }

        public void Dispose()
        {

        }
    }
}
