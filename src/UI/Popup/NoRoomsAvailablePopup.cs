/*
 * Tells the player that no rooms are available, showing the selected region, room counts and a
 * region chooser. Confirming exits the popup and switches the connection manager to offline mode.
 */
using Gameplay.Utilities;
using JetBrains.Annotations;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Popup
{
    public class NoRoomsAvailablePopup : Popup
    {
        public Button confirm;
        public Label header;
        public Label selectedRegionLabel;
        public Label roomsLabel;
        public Label availableRoomsLabel;
        
        public RegionDropdown regionSelection;
        
        /// <summary>
        /// The popup's layout holds its navigator, the header, the region and room count labels,
        /// the confirm button and the box the region chooser goes in.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();

            var root = doc.rootVisualElement;
            popupNav = root.Q<NavigatorVE>();
            header = root.Q<Label>("header");
            selectedRegionLabel = root.Q<Label>("selected-region");
            roomsLabel = root.Q<Label>("rooms");
            availableRoomsLabel = root.Q<Label>("available-rooms");
            confirm = root.Q<Button>("confirm");
            
            // The dropdown is built in code, and its element is placed inside the layout's
            // Dropdown box container.
            regionSelection = new RegionDropdown();
            confirm.AddManipulator(new Clickable(Confirmed));

            doc.rootVisualElement.Q<BoxContainerVE>("Dropdown").container.Add(regionSelection.dropdown);
        }
        
        public void OnDestroy()
        {
        }

        public void Confirmed()
        {
            // Exits first, so the popup is off the navigator before offline mode starts.
            OnExit();
            ConnectManager.Instance.OfflineMode();
        }

        public void Show(string title)
        {
            // Initialize runs first, so the labels and regionSelection exist before they are
            // written.
            Initialize();
            header.text = title;
            // Reads the chooser's current RegionKey, so the label shows the region as it is when
            // Show runs.
            selectedRegionLabel.text = $"SELECTED_REGION".Localize(regionSelection.RegionKey);
            roomsLabel.text = $"ROOMS_IN_SELECTED_REGION".Localize("25");
            availableRoomsLabel.text = $"AVAILABLE_ROOMS".Localize("25");
            Open();
        }

    }
}
