/*
 * Connects a fabricator-mode shop panel to the terminal's blueprint queue and shows what the
 * selected or socketed item costs in Alloy against the local player's inventory. OnEnter resolves
 * the socket and output displayers and their labels, builds a ShopPanelController for the terminal
 * current at that moment, and subscribes OnSelected, OnShopUpdated, an Alloy amount listener and
 * CheckErrors. Dispose removes the same subscriptions, so it needs OnEnter to have run.
 * SocketChanged sets ProcessDuration and an OnActionRequested delegate; when the action button
 * fires, that delegate asks the terminal to queue its selected blueprint and destroys one
 * inventory item. alloyLabel holds either a number or the cant-afford message, and CheckErrors
 * treats any non-numeric text there as an error.
 */
using System.Collections.Generic;
using System.Linq;
using Client;
using Client.Player;
using UI.Core;
using UI.Fabricator;
using UI.LoadoutTerminal;
using UnityEngine.UIElements;

public class FabricationTab : FabricatorActionTab
{
    #region Static Values

    public const string FABRICATION_CANT_AFFORD_STYLE = "fabrication-cant-afford";
    public const string ERROR_CANT_AFFORD_MESSAGE = "#Fabricator_Error_CantAfford";

    public const string FABRICATION_SOCKET_FULL_STYLE = "fabricator-socket-full";
    public const string ERROR_SOCKET_FULL_MESSAGE = "#Fabricator_Error_SocketFull";

    #endregion

    public Label alloyLabel;
    public Label alloyCost;

    public GenericContextInfoDisplayer socket;
    public GenericContextInfoDisplayer output;
    public Gameplay.Terminals.TerminalScreen _screen;

    public TabsRibbon fabricationTabs;
    public VisualElement fabricationPanel;
    
    public ShopPanelController ShopPanel { get; set; }


    /// <inheritdoc />
    public override void OnEnter()
    {
        base.OnEnter();
        // The null-coalescing assignment keeps displayers from an earlier OnEnter, so the tooltip
        // manipulator that Of attaches is added to the Socket and Output elements once.
        socket ??= GenericContextInfoDisplayer.Of(root.Q<VisualElement>("Socket"));
        output ??= GenericContextInfoDisplayer.Of(root.Q<VisualElement>("Output"));
        // _screen has to be found before the ShopPanel is built, because the controller and the
        // queue handlers read _screen.CurrentTerminal.
        _screen = root.panel.visualTree.GetScreenUI<Gameplay.Terminals.TerminalScreen>();
        // alloyLabel is looked up under the output body and alloyCost under the socket body, so
        // both displayers must exist before these two lookups.
        alloyLabel = output.body.Q<Label>("alloyLabel");
        alloyCost = socket.body.Q<Label>("alloyCost");
        fabricationTabs = root.Q<TabsRibbon>("FabricationTabs");

        // A fresh controller is built on every entry and bound to the FabricationPanel element,
        // the local player and the terminal current at this moment.
        ShopPanel = new ShopPanelController(root.Q<VisualElement>("FabricationPanel"),
            GameManager.Instance.LocalPlayer, FabricatorMode.Fabricator, _screen.CurrentTerminal);

        ShopPanel.OnItemSelected += OnSelected;
        ShopPanel.OnShopUpdated += OnShopUpdated;
        PlayerInventory playerInventory = GameManager.Instance.LocalPlayer.InventoryController.Inventory;
        
        ShopPanel.MatchesAmount.AddMatch(1);
        ShopPanel.CommodityAmount.MaxAmount = 10;
        // UpdateAlloyLabel runs when the player's Alloy amount changes; Dispose removes the same
        // method group, which keeps the add and remove paired.
        ShopPanel.AddCommodityAmountListener(playerInventory, "Alloy",UpdateAlloyLabel);
        socket.tooltipManipulator.OnInfoModified.AddListener(CheckErrors);
    }
    
    /// <summary>
    /// Adds every blueprint from the terminal's queue to the panel queue, then bumps that entry's
    /// quantity once per queued unit. A blueprint queued with a count of 3 gets three increments on
    /// top of whatever quantity it already had; a count of 0 adds the entry with no increment.
    /// </summary>
    public void OnShopUpdated()
    {
        // Rebuild the queue display to match our newly filtered item list
        Dictionary<Fabricateable, int> queue = _screen.CurrentTerminal.BlueprintQueue;
        
        foreach (KeyValuePair<Fabricateable, int> blueprint in queue)
        {
            ShopPanel.Queue.Add(blueprint.Key);

            for(int i = blueprint.Value; i > 0; i--)
            {
                ShopPanel.QueueItemList[blueprint.Key].quantity++;
            }
        }
    }

    /// <summary>
    /// Takes the terminal's queued counts back off the panel queue one unit at a time: an entry
    /// already at quantity 0 is removed, otherwise its quantity drops by one. For a blueprint
    /// queued twice whose entry shows 1, the first pass leaves 0 and the second removes it. Unlike
    /// the base version, OnActionRequested and the progress schedules are left as they are.
    /// </summary>
    public override void SecondaryInteraction()
    {
        Dictionary<Fabricateable, int> queue = _screen.CurrentTerminal.BlueprintQueue;
        
        foreach (KeyValuePair<Fabricateable, int> blueprint in queue)
        {
            for(int i = blueprint.Value; i > 0; i--)
            {
                // First throws when no panel entry matches, so every blueprint in the terminal
                // queue must still have an entry in ShopPanel.Queue when this runs.
                FabricationQueueItem item = ShopPanel.Queue.List.First(x => x.item == blueprint.Key);
                if (item.quantity == 0)
                    ShopPanel.Queue.Remove(item.item);
                else
                    item.quantity--;
            }
        }

        // The list is rebuilt once, after all counts have changed.
        ShopPanel.Queue.RebuildList();
    }

    public override void SocketChanged(PurchasableItem obj)
    {
        var controller = GameManager.Instance.LocalPlayer.InventoryController;
        bool empty = obj == null;
        // ChangedWorking adds or removes the progress bar's active class depending on whether the
        // socket holds an item; the old action is cleared next so it cannot fire for an item that
        // has left the socket.
        ChangedWorking(!empty);
        OnActionRequested = null;

        if (empty)
        {
            alloyLabel.text = "0";
            alloyLabel.AddToClassList(FABRICATION_CANT_AFFORD_STYLE);

            alloyLabel.text = ERROR_CANT_AFFORD_MESSAGE.TermSubstitute();

            ProcessDuration = 0.0f;

            #region Selected Item is not there anymore ? Reset the Queue list then color Socket

            //If I removed the thing before it would comeback in my queue of purchases again
            MatchesNameFilter filter = new(_screen.GetFilterText());
            filter.AddMatch(1);
            // The panel's matches are replaced with a name filter built from the screen's current
            // filter text.
            ShopPanel.Matches = filter;
            
            
            var queue = _screen.CurrentTerminal.BlueprintQueue;
            // Only blueprints missing from the panel queue are added back; entries already present
            // keep their quantities.
            foreach (KeyValuePair<Fabricateable, int> blueprint in queue)
            {
                //Currently queued, skip
                if (ShopPanel.Queue.Contains(blueprint.Key))
                    continue;

                ShopPanel.Queue.Add(blueprint.Key);
            }

            #endregion

            return;
        }

        output.header.text = obj.Name;

        Fabricateable fabricateable = obj.FabricateableAsset;

        alloyLabel.RemoveFromClassList(FABRICATION_CANT_AFFORD_STYLE);
        // Equal amounts count as affordable: a cost of 5 with 5 Alloy shows "5", while a cost of 6
        // shows the cant-afford message and style.
        if (fabricateable.Cost > controller.Inventory.GetAmount("Alloy"))
        {
            alloyLabel.AddToClassList(FABRICATION_CANT_AFFORD_STYLE);
            alloyLabel.text = ERROR_CANT_AFFORD_MESSAGE.TermSubstitute();
        }
        else
            alloyLabel.text = fabricateable.Cost.ToString();

        // ProcessDuration sets the fill step of the base progress schedule, so a slower item fills
        // the bar more slowly.
        ProcessDuration = fabricateable.FabricationSpeed;

        OnActionRequested = () =>
        {
            // The delegate captures the controller and this item and reads the Alloy amount again
            // at click time, so Alloy spent after the socket changed still blocks the action.
            if (controller.Inventory.GetAmount("Alloy") < fabricateable.Cost)
                return;

            ItemGroups groups = controller.Inventory.GetItemGroups();
            // The command carries the terminal's SelectedIndex and SelectedColor, not the socketed
            // item itself.
            _screen.TerminalNetworkIdentity.SendCommand<Terminal>(nameof(_screen.CurrentTerminal.RpcAddBlueprintToTerminalQueue),
                _screen.CurrentTerminal.SelectedIndex, _screen.CurrentTerminal.SelectedColor, null!);

            // One unit is destroyed of the first key in the inventory's first item group.
            GameManager.Instance.LocalPlayer.playerNetworkActions.RpcDestroyInventoryItem(groups.Item1.FirstOrDefault().Key, 1);
        };
    }

    public void OnSelected(PurchasableItem item)
    {
        Fabricateable fab = item.FabricateableAsset;

        // A Fabricateable that converts to false clears the socket context, shows an error header
        // and zeroes the cost text and duration.
        if (!fab)
        {
            socket.showingContext = null;
            socket.header.text = "Error.";

            alloyLabel.RemoveFromClassList("FabricationOutputHeader");
            alloyLabel.text = "0";

            ProcessDuration = 0.0f;
            return;
        }

        // This assumes that we loop through the actual selectedFabricatableQueue and it's race condition save
        _screen.CurrentTerminal.AddedToFabricatorQueue(fab);

        // The view-model overload of Show also resets socket.showingContext to null.
        socket.Show(new FabricateableContextViewModel(fab));

        alloyLabel.text = fab.Cost.ToString();
        // The cant-afford style is removed without looking at the inventory; UpdateAlloyLabel and
        // SocketChanged apply it again when the Alloy check fails.
        alloyLabel.RemoveFromClassList(FABRICATION_CANT_AFFORD_STYLE);
        ProcessDuration = fab.FabricationSpeed;
    }

    /// <summary>
    /// Checks the selection against the current Alloy amount and refreshes the label. Any non-blank,
    /// non-numeric label text is treated as an error to record and display.
    /// </summary>
    public void CheckErrors()
    {
        // With no selection the label shows the cant-afford message and nothing else is checked.
        if (ShopPanel.Selected == null)
        {
            alloyLabel.text = ERROR_CANT_AFFORD_MESSAGE.TermSubstitute();
            return;
        }

        // The text is read before anything changes: blank text or text that double.TryParse
        // accepts counts as no error, so a message written by an earlier call is treated as an
        // error on the next. A cost such as "12" passes, while message text that does not parse as
        // a number is added to errors and shown.
        string originalError = alloyLabel.text;
        bool canAfford = CanAfford(ShopPanel.Selected);
        bool noError = string.IsNullOrWhiteSpace(originalError) || double.TryParse(originalError, out _);

        if (!noError)
        {
            // errors grows on every such call, and the same text can be added more than once.
            errors.Add(originalError);
            DisplayError(originalError, "fabricator-socket-error");
        }

        if (!canAfford)
        {
            alloyLabel.text = ERROR_CANT_AFFORD_MESSAGE.TermSubstitute();
        }

        if (noError && canAfford)
        {
            // ClearClassList removes every class on the label, not only the cant-afford style.
            alloyLabel.ClearClassList();
        }
    }

    /// <summary>
    /// Shows the alloy the pending order costs and checks the tab's errors again.
    /// </summary>
    public void UpdateStats()
    {
        // Both fields are null before OnEnter has run, so the cost text is only set once the tab
        // is set up.
        if (alloyCost != null && ShopPanel != null)
        {
            alloyCost.text = ShopPanel.PendingCost.ToString();
        }

        CheckErrors();
    }

    /// <summary>
    /// Shows the alloy the fabricator's current tier needs, read straight from the document,
    /// for when the tab itself is not set up yet. A tier with no entry shows 0.
    /// </summary>
    public static void UpdateStatsNow(UIDocument document, SYSALIN.Ship.Modules.FabricatorModule fabricator, List<int> metalsRequiredByIndex)
    {
        Label cost = document != null ? document.rootVisualElement?.Q<Label>("alloyCost") : null;
        if (cost == null)
        {
            return;
        }

        int tier = fabricator != null ? fabricator.CurrentTier : 0;
        // For example tier 2 with a list of 10, 20 and 30 shows "30"; a null fabricator counts as
        // tier 0.
        int required = metalsRequiredByIndex != null && tier >= 0 && tier < metalsRequiredByIndex.Count ? metalsRequiredByIndex[tier] : 0;
        cost.text = required.ToString();
    }

    #region Items and Market Events

    public void UpdateAlloyLabel(int obj)
    {
        // Returns early, leaving the style as it is, when there is no local player controller or
        // the inventory has no Alloy entry.
        var controller = GameManager.Instance.LocalPlayer?.InventoryController;
        if (controller == null || !controller.Inventory.Contains("Alloy"))
        {
            return;
        }

        // The whole pending order is compared, not the current selection: a pending cost of 12
        // against 10 Alloy adds the cant-afford style.
        if (ShopPanel.PendingCost > controller.Inventory.GetAmount("Alloy"))
        {
            alloyLabel.AddToClassList(FABRICATION_CANT_AFFORD_STYLE);
        }
        else
        {
            alloyLabel.RemoveFromClassList(FABRICATION_CANT_AFFORD_STYLE);
        }

        CheckErrors();
    }

    #endregion

    public override void Dispose()
    {
        // The base call pauses the fill and stop schedules; then the handlers added in OnEnter are
        // removed from the same ShopPanel, which must exist.
        base.Dispose();
        PlayerInventory playerInventory = GameManager.Instance.LocalPlayer.InventoryController.Inventory;

        ShopPanel.OnItemSelected -= OnSelected;
        ShopPanel.OnShopUpdated -= OnShopUpdated;
        ShopPanel.RemoveCommodityAmountListener(playerInventory, "Alloy",UpdateAlloyLabel);
        ShopPanel.Dispose();
        
        socket.tooltipManipulator.OnInfoModified.RemoveListener(CheckErrors);
    }

    /// <summary>
    /// Has the <see cref="PlayerInventory"/> enough quantity of requested item by this <see cref="PurchasableItem"/>
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool CanAfford(PurchasableItem item) =>
        item == null || !item.FabricateableAsset ||
        GameManager.Instance.LocalPlayer.InventoryController.Inventory.GetAmount("Alloy") >=
            item.FabricateableAsset.Cost;
}
