/*
 * Lets the player turn a socketed crate into crate openings paid for in Circuit. OnEnter builds an
 * inscription-mode ShopPanelController, limits it by the terminal's rarity or applied filter, and
 * subscribes OnSelected, OnShopUpdated, a Circuit amount listener and CheckErrors, which Dispose
 * removes again. SocketChanged accepts only items whose asset Type is "Crate", narrowing the panel
 * and handing the crate to OnSelected; other items show the no-crate error. OnSelected and
 * OnShopUpdated each install an OnActionRequested delegate that checks for one Circuit and sends
 * CmdOpenCrate with a list of pack types. wrongObjectInserted must be set before SocketChanged,
 * OnShopUpdated or CheckErrors run.
 */
using System.Collections.Generic;
using System.Linq;
using Client;
using Client.Player;
using Client.Player.Interactions;
using UI.Core;
using UI.Fabricator;
using UI.LoadoutTerminal;
using UI.Settings;
using UnityEngine;
using UnityEngine.UIElements;


public partial class InscriptionTab : FabricatorActionTab
{
    public const string ERROR_NO_CRATE = "#Fabricator_Error_NoCrate";
    public const string NO_CRATE_STYLE = "inscription-no-crate";

    public const string RARITY_TOO_LOW = "inscription-rarity-low";
    public const string ERROR_RARITY_TO_LOW = "#Fabricator_Error_CrateRarity";

    public GenericContextInfoDisplayer socket;
    public GenericContextInfoDisplayer output;

    /// <summary>
    /// The ContextInfo object displayed when a possessed object is added to the circuit slot.
    /// </summary>
    public ContextInfo wrongObjectInserted;

    public VisualElement socketIcon;
    public TabsRibbon fabricatorModeTabs;

    public TabsRibbon inscriptionTabs;

    public Gameplay.Terminals.TerminalScreen _screen;

    public VisualElement inscriptionPanel;

    public ShopPanelController ShopPanel { get; set; }
    
    #region Tab Enter/Exit Methods

    /// <inheritdoc />
    public override void OnEnter()
    {
        base.OnEnter();
        socket ??= GenericContextInfoDisplayer.Of(root.Q<VisualElement>("Socket"));
        output ??= GenericContextInfoDisplayer.Of(root.Q<VisualElement>("Output"));
        _screen = root.panel.visualTree.GetScreenUI<Gameplay.Terminals.TerminalScreen>();

        ShopPanel = new ShopPanelController(root.Q<VisualElement>("InscriptionPanel"),
            GameManager.Instance.LocalPlayer, FabricatorMode.Inscription, _screen.CurrentTerminal);

        ShopPanel.OnItemSelected += OnSelected;
        ShopPanel.OnShopUpdated += OnShopUpdated;
        ShopPanel.MatchesAmount.AddMatch(1);

        inscriptionPanel = root.Q<VisualElement>("InscriptionPanel");
        
        // With no filter applied the panel is limited to the terminal's current rarity; a filter
        // naming a known marketplace type sets the panel type instead, and any other filter
        // changes neither.
        if (_screen.CurrentTerminal.FilterApplied == "")
            // Test: Limit by rarity for now
            ShopPanel.MatchesRarity.AddMatch((int)_screen.CurrentTerminal.CurrentRarity);
        else if (ShopPanel._marketplaceType.CheckName(_screen.CurrentTerminal.FilterApplied))
            ShopPanel.Type = ShopPanel._marketplaceType.GetType(_screen.CurrentTerminal.FilterApplied);

        PlayerInventory playerInventory = GameManager.Instance.LocalPlayer.InventoryController.Inventory;
        
        ShopPanel.CommodityAmount.MaxAmount = 10;
        // The same method is passed in Dispose, so removing the listener there matches this one.
        ShopPanel.AddCommodityAmountListener(playerInventory, "Circuit", OnCircuitAmountChanged);
        // CheckErrors reruns whenever the socket tooltip's info is modified.
        socket.tooltipManipulator.OnInfoModified.AddListener(CheckErrors);
    }

    #endregion

    /// <summary>
    /// Walks the panel queue from the end and removes the first non-crate entry with a quantity
    /// above zero, then stops; for entries Crate, A with 2 and B with 0, A is removed. Breaking
    /// right after the removal keeps the loop from reading shifted indexes. The base clearing of
    /// the action and schedules is not applied here.
    /// </summary>
    public override void SecondaryInteraction()
    {
        var queueItems = ShopPanel.Queue.List;
        for (int i = queueItems.Count - 1; i >= 0; i--)
        {
            FabricationQueueItem item = queueItems[i];
            if (item.item.Type != "Crate" && item.quantity > 0)
            {
                ShopPanel.Queue.Remove(item.item);
                ShopPanel.Queue.RebuildList();
                break;
            }
        }
    }

    public override void SocketChanged(PurchasableItem item)
    {
        var controller = GameManager.Instance.LocalPlayer.InventoryController;
        bool empty = item == null;
        ChangedWorking(!empty);

        // The no-crate style is taken off the socket icon up front; DisplayError below puts that
        // class on the error label, not the icon.
        socketIcon.RemoveFromClassList(NO_CRATE_STYLE);

        if (empty)
        {
            // The cast picks the ContextInfo overload, which also records the null context.
            socket.Show((ContextInfo)null);
            DisplayError(ERROR_NO_CRATE.TermSubstitute(), NO_CRATE_STYLE);

            wrongObjectInserted.SetIsEnabled(true);
            return;
        }

        socket.Show(item.Context);

        // Check if is a crate first thing
        var inputIsCorrect = item.FabricateableAsset.Type == "Crate";
        // The comparison is exact, so any other Type string, including a differently cased one, is
        // rejected.
        if (!inputIsCorrect)
        {
            socket.Show((ContextInfo)null);
            DisplayError(ERROR_NO_CRATE.TermSubstitute(), NO_CRATE_STYLE);

            wrongObjectInserted.SetIsEnabled(true);
            return;
        }

        // You won't be able to make a crate from a crate
        ShopPanel.MatchesRarity.AddMatch((int)((CrateItem)item).Data.PackRarity);
        MatchesNameFilter filter = new(_screen.GetFilterText());
        filter.AddMatch(1);
        ShopPanel.Matches = filter;
        // OnSelected casts with as to CratePurchaseItem and treats anything else as wrong input.
        OnSelected(item);
    }

    public void OnSelected(PurchasableItem item)
    {
        var controller = GameManager.Instance.LocalPlayer.InventoryController;

        if (item == null)
            return;

        CratePurchaseItem crate = item as CratePurchaseItem;
        // The list starts with the crate's own pack type; the delegate below extends it.
        List<PackType> crates = crate != null ? new List<PackType> { crate.Data.PackType } : new List<PackType>();

        var inputIsCorrect = crate != null;

        // A non-crate resets the duration, replaces errors with a new empty list, clears the
        // action and stops the working state.
        if (!inputIsCorrect)
        {
            ProcessDuration = 0;
            errors = new List<string>();
            OnActionRequested = null;
            ChangedWorking(false);
            return;
        }

        // Affordability is judged on the panel's pending Circuit cost; when it fails the error is
        // shown but the action below is still installed.
        bool canAfford = CanExchange(crate);
        if (!canAfford)
            DisplayError(FabricationTab.ERROR_CANT_AFFORD_MESSAGE.TermSubstitute(), "fabrication-cant-afford");

        socket.Show(crate.Context);

        ProcessDuration = crate.FabricateableAsset.FabricationSpeed;

        #region Price Checking

        output.Show(crate.Context);

        OnActionRequested = () =>
        {
            // At click time one Circuit is enough to proceed; with none, nothing is sent.
            if (!controller.ItemCheck("Circuit", 1))
            {
                return;
            }

            ItemGroups itemGroups = controller.Inventory.GetItemGroups();

            // On a limited terminal the selected crate is unloaded before opening.
            if (_screen.CurrentTerminal.IsLimited)
                _screen.CurrentTerminal.UnloadCrates(new List<PackType> { _screen.CurrentTerminal.selectedCrate });

            PlayerNetworkActions playerNetworkActions = GameManager.Instance.LocalPlayer.playerNetworkActions;
            // crates is captured and lives across clicks, so it is trimmed back to its first entry
            // each time: after a specialty click it holds three pack types and the next click
            // starts again from one.
            crates.RemoveRange(1, crates.Count - 1);

            if (crate.crateType == CrateType.Unique)
            {
                // Adds one random pack type of the crate's rarity from the unique cache; an empty
                // result adds the default PackType.
                Dictionary<PackType, int> unique = _screen.CurrentTerminal.UniqueShopItemCache.GetRandomCratesByRarity(1,
                    crate.Data.PackRarity, PackType.Unique, true);
                crates.Add(unique.FirstOrDefault().Key);
            }

            if (crate.crateType == CrateType.Specialty && crate.specialCrateFor != null)
            {
                Dictionary<PackType, int> specialty =
                    _screen.CurrentTerminal.SpecialtyShopItemCache.GetCratesByRarity(1, crate.Data.PackRarity,
                        crate.specialCrateFor);
                // A specialty crate adds the target crate's pack type and then the one from the
                // specialty cache, giving own, target, cached.
                crates.Add(crate.specialCrateFor.Data.PackType);
                crates.Add(specialty.FirstOrDefault().Key);
            }

            // The first key of the inventory's first item group is sent with the pack list and the
            // terminal's current rarity.
            playerNetworkActions.CmdOpenCrate(itemGroups.Item1.FirstOrDefault().Key, crates,
                _screen.CurrentTerminal.CurrentRarity);
        };

        #endregion
    }

    #region Items and Market Events

    public void OnShopUpdated()
    {
        // Rebuild the queue display to match our newly filtered item list
        Dictionary<Fabricateable, int> queue = _screen.CurrentTerminal.BlueprintQueue;

        foreach (KeyValuePair<Fabricateable, int> blueprint in queue)
        {
            // Same rebuild as in the fabrication tab: each queued blueprint is added and its
            // quantity bumped once per queued unit.
            ShopPanel.Queue.Add(blueprint.Key);

            for (int i = blueprint.Value; i > 0; i--)
            {
                ShopPanel.QueueItemList[blueprint.Key].quantity++;
            }
        }
        
        // wrongObjectInserted is enabled on every shop update, before the selection is checked.
        wrongObjectInserted.SetIsEnabled(true);

        // Check if is a crate first thing
        var inputIsCorrect = ShopPanel.Selected != null && ShopPanel.Selected.FabricateableAsset.Type == "Crate";
        if (!inputIsCorrect)
            return;
        

        // Unlike OnSelected, this delegate asks the terminal's shop cache to generate the pack
        // types instead of using the crate's own list.
        OnActionRequested = () =>
        {
            if (!GameManager.Instance.LocalPlayer.InventoryController.ItemCheck("Circuit", 1))
            {
                return;
            }

            ItemGroups itemGroups = GameManager.Instance.LocalPlayer.InventoryController.Inventory.GetItemGroups();

            if (_screen.CurrentTerminal.IsLimited)
                _screen.CurrentTerminal.UnloadCrates(new List<PackType> { _screen.CurrentTerminal.selectedCrate });
            GameManager.Instance.LocalPlayer.playerNetworkActions.CmdOpenCrate(
                itemGroups.Item1.FirstOrDefault().Key,
                _screen.CurrentTerminal.ShopItemCache.GeneratePackTypes(),
                _screen.CurrentTerminal.CurrentRarity);
        };
    }

    #endregion

    #region Values/Errors/Getters

    public override void Dispose()
    {
        // Handlers are removed before the base pauses the schedules; ShopPanel and socket must
        // exist, so OnEnter has to have run.
        PlayerInventory playerInventory = GameManager.Instance.LocalPlayer.InventoryController.Inventory;

        ShopPanel.OnItemSelected -= OnSelected;
        ShopPanel.OnShopUpdated -= OnShopUpdated;
        
        ShopPanel.RemoveCommodityAmountListener(playerInventory, "Circuit", OnCircuitAmountChanged);
        ShopPanel.Dispose();
        
        base.Dispose();
        
        socket.tooltipManipulator.OnInfoModified.RemoveListener(CheckErrors);
    }

    public void OnCircuitAmountChanged(int amount)
    {
        CheckErrors();
    }

    public void CheckErrors()
    {
        // This reads the base error label, where DisplayError writes, unlike the fabrication tab's
        // alloy label.
        var originalError = errorLabel.text;
        bool noError = string.IsNullOrWhiteSpace(originalError);

        #region Set wrong object fabrication state

        bool noSelection = ShopPanel.Selected == null;

        /* The currentItem that is selected is null, we aren't looking at anything specific, but we passed the
         * blank crate checks so the circuits are enough and we are all good to proceed */
        wrongObjectInserted.SetIsEnabled(noSelection);
        // With nothing selected the output context becomes wrongObjectInserted; otherwise it is
        // cleared.
        output.showingContext = noSelection ? wrongObjectInserted : null;

        #endregion

        if (ShopPanel.Selected == null)
        {
            return;
        }

        // A Unique crate with a pending cost above 1, for example 2, records the rarity error and
        // returns before the Circuit check.
        if (ShopPanel.Selected.crateType == CrateType.Unique && ShopPanel.PendingCost > 1)
        {
            errors.Add(ERROR_RARITY_TO_LOW.TermSubstitute());
            return;
        }

        bool canAfford =
            GameManager.Instance.LocalPlayer.InventoryController.ItemCheck("Circuit", ShopPanel.PendingCost);

        // Non-blank label text is appended to errors on every call, so repeated checks add it
        // again.
        if (!noError)
            errors.Add(originalError);

        if (!canAfford)
            DisplayError(FabricationTab.ERROR_CANT_AFFORD_MESSAGE.TermSubstitute(), "fabrication-cant-afford");
    }

    /// <summary>
    /// Has the <see cref="PlayerInventory"/> enough quantity of requested item by this <see cref="PurchasableItem"/>
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool CanExchange(PurchasableItem item)
    {
        var controller = GameManager.Instance.LocalPlayer.InventoryController;
        // The check uses the panel's pending cost in Circuit.
        return controller.ItemCheck("Circuit", ShopPanel.PendingCost);
    }

    public void InsertedItemWasBlankCrate(bool wasBlank)
    {
        // A blank crate disables wrongObjectInserted; any other insert enables it.
        wrongObjectInserted.SetIsEnabled(!wasBlank);
    }

    #endregion
}
