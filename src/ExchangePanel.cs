/*
 * Shows one row per loot exchange recipe, each cloned from a template, tinted by item rarity and
 * kept in a dictionary keyed by its recipe. UpdateAllEntries builds every row from the manager's
 * recipe list on first use and afterwards refreshes only the newest recipe. UpdateExchangeEntry
 * fills the quantity labels from the player's inventory and enables the button only when enough
 * required items are held. Pressing a row's button sends an exchange request through the manager
 * and refreshes that row a second later.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using Client.Player;
using SYSALIN.Ship.Object;
using UnityEngine;
using UnityEngine.InputSystem.Utilities;
using UnityEngine.UIElements;
using SYSALIN.UI;

public partial class ExchangePanel
{
    public VisualTreeAsset _entryPrefab;
    public VisualElement _root;
    public VisualElement _entryContainer;

    /// <summary>
    /// Keyed by recipe instance; CreateExchangeEntry uses Add, so creating a row twice for the same
    /// recipe throws.
    /// </summary>
    public Dictionary<LootExchangeInfo, ExchangeEntry> _exchangeEntries = new Dictionary<LootExchangeInfo, ExchangeEntry>();
    
    public void Init()
    {
      UpdateAllEntries ();
    }

    public ExchangeEntry CreateExchangeEntry(LootExchangeInfo exchangeInfo)
    {
        ExchangeEntry newEntry = new ExchangeEntry();
        var entryRoot = _entryPrefab.CloneTree();

        // The template's element named Root is what the entry stores, while the whole cloned tree
        // is what gets added to the container.
        VisualElement root = entryRoot.Q<VisualElement>("Root");
        
        VisualElement requiredCol = root.Q<VisualElement>("RequiredCollum");
        VisualElement requiredIcon = root.Q<VisualElement>("RequiredIcon");
        VisualElement rewardedCol = root.Q<VisualElement>("RewardedCollum");
        VisualElement rewardedIcon = root.Q<VisualElement>("RewardedIcon");

        // Both columns hold labels with the same names, so each query is scoped to its column
        // element rather than the row root.
        Label requiredQuantity = requiredCol.Q<Label>("Quantity");
        Label rewardedQuantity = rewardedCol.Q<Label>("Quantity");
        Label requiredAvailable = requiredCol.Q<Label>("Available");
        Label rewardedAvailable = rewardedCol.Q<Label>("Available");

        Button exchangeButton = root.Q<Button>("ExchangeButton");

        newEntry.Root = root;
        newEntry.RequiredCol = requiredCol;
        newEntry.RequiredIcon = requiredIcon;
        newEntry.RewardedCol = rewardedCol;
        newEntry.RewardedIcon = rewardedIcon;
        newEntry.RequiredQuantity = requiredQuantity;
        newEntry.RewardedQuantity = rewardedQuantity;
        newEntry.RequiredAvailable = requiredAvailable;
        newEntry.RewardedAvailable = rewardedAvailable;
        newEntry.ExchangeButton = exchangeButton;

        newEntry.RequiredRarity = exchangeInfo.RequiredItem.Rarity;
        newEntry.RewardedRarity = exchangeInfo.RewardedItem.Rarity;

        Color requiredColor = Colors.ReturnColorFromRarity(newEntry.RequiredRarity);
        Color rewardedColor = Colors.ReturnColorFromRarity(newEntry.RewardedRarity);

        newEntry.RequiredIcon.style.unityBackgroundImageTintColor = requiredColor;
        newEntry.RewardedIcon.style.unityBackgroundImageTintColor = rewardedColor;

        // Callbacks:
        exchangeButton.clicked += () => OnExchangeButtonPressed(exchangeInfo, newEntry);

        _exchangeEntries.Add(exchangeInfo, newEntry);

        _entryContainer.Add(entryRoot);
        
        return newEntry;
    }

    public void UpdateAllEntries()
    {
        // If there are no current entries we can create new ones and skip checks.
        if (_exchangeEntries.Count <= 0)
        {
            foreach(LootExchangeInfo exchangeInfo in ExchangeLootManager.Instance.Recipes)
            {
                CreateExchangeEntry(exchangeInfo);
                // The row must exist before this call, otherwise UpdateExchangeEntry would only
                // create it and leave its labels unfilled.
                UpdateExchangeEntry(exchangeInfo);
            }
        }
        else
        {
            _root.schedule.Execute(_ => UpdateExchangeEntry(ExchangeLootManager.Instance.Recipes[^1])); //since new recipe will always be added at end
        }
        _entryContainer.schedule.Execute(_ => _root.parent.Q<ScrollView>().contentContainer.MarkDirtyRepaint()); //get scroll to update when contents are added/updated...
    }

    public void UpdateExchangeEntry(LootExchangeInfo exchangeInfo)
    {
        // A missing row is created and the method returns without filling labels or setting the
        // button state; a later call does that.
        if (!_exchangeEntries.TryGetValue(exchangeInfo, out ExchangeEntry entry))
        {
            CreateExchangeEntry(exchangeInfo);
            return;
        }

        int numberOfRequiredItems = PlayerInventoryManager.CalculatePlayerItemCount(exchangeInfo.RequiredItem);
        entry.RequiredQuantity.text = exchangeInfo.RequiredQuantity.ToString();
        entry.RequiredAvailable.text = $"x {numberOfRequiredItems}";

        entry.RewardedQuantity.text = exchangeInfo.RewardedQuantity.ToString();
        entry.RewardedAvailable.text = $"x {PlayerInventoryManager.CalculatePlayerItemCount(exchangeInfo.RewardedItem)}";

        // E.g. a recipe needing 5 with 3 held disables the button; with 5 or more held it is
        // enabled.
        entry.ExchangeButton.SetEnabled(exchangeInfo.RequiredQuantity <= numberOfRequiredItems);
    }

    public void OnExchangeButtonPressed(LootExchangeInfo exchangeInfo, ExchangeEntry entry)
    {
        ExchangeLootManager.Instance.RpcRequestExchange(
            exchangeInfo.RequiredItem,
            exchangeInfo.RewardedItem,
            exchangeInfo.RewardedQuantity);

        // The refresh is scheduled on the row's panel tree, so the row must be attached to a panel
        // when the button is pressed.
        entry.Root.panel.visualTree.schedule.Execute(() => UpdateExchangeEntry(exchangeInfo)).ExecuteLater(1000);//will be updated a sec after sending request in hopes of server responding
    }

    public class ExchangeEntry
    {
        public VisualElement Root;
        public VisualElement RequiredCol;
        public VisualElement RequiredIcon;
        public VisualElement RewardedCol;
        public VisualElement RewardedIcon;

        public Label RequiredQuantity;
        public Label RewardedQuantity;
        public Label RequiredAvailable;
        public Label RewardedAvailable;

        public Button ExchangeButton;

        public RarityType RequiredRarity;
        public RarityType RewardedRarity;
    }
}
