/*
 * Spends Alloy to raise the fabricator module's tier. CheckErrors fills in a placeholder selection
 * on its first call. Later calls compare the player's Alloy with the module's upgrade cost and
 * install OnActionButtonPressed as the action only when it is affordable and the module is not
 * fully upgraded. The press re-checks the cost, starts a ten-second bar, and pays the part of the
 * cost the module does not already hold before calling Upgrade. The module's start and end events
 * clear the error and update the tier labels from _tiers.
 */
using System.Collections.Generic;
using System.Linq;
using Client;
using Client.Player;
using Client.Player.Interactions;
using SYSALIN.Ship.Modules;
using UI.LoadoutTerminal;
using UnityEngine.UIElements;

public partial class UpgradeTab : FabricatorActionTab
{
    public const string FABRICATION_CANT_AFFORD_STYLE = "fabrication-cant-afford";
    public const string ERROR_CANT_AFFORD_MESSAGE = "#Fabricator_Error_CantAfford";

    public const string UPGRADE_MAX = "fabricator-upgrade-maxed";
    public const string STAT_STYLE = "fabricator-stat-style";

    public ContextInfo _alloyInfo;
    public FabricatorModule _module;
    public VisualElement _root, _stats;
    public Label _alloyAmountLabel;
    public Label _currentTierLabel;
    public Label _nextTierLabel;
    public Label _upgradeCostLabel;
    public Label _upgradeDescriptionLabel;
    /// <summary>
    /// Seven keys: the empty last one is what the next-tier label shows once tier 5 is reached, and
    /// currentTier + 1 must stay below 7.
    /// </summary>
    public readonly List<string> _tiers = new()
    {
        "UI/Terminal/Upgrade/Upgrade_0",
        "UI/Terminal/Upgrade/Upgrade_1",
        "UI/Terminal/Upgrade/Upgrade_2",
        "UI/Terminal/Upgrade/Upgrade_3",
        "UI/Terminal/Upgrade/Upgrade_4",
        "UI/Terminal/Upgrade/Upgrade_5",
        ""
    };
    
    public Gameplay.Terminals.TerminalScreen _screen;

    #region Values/Errors/Getters

    public void OnActionButtonPressed()
    {
        var controller = GameManager.Instance.LocalPlayer.InventoryController;

        int upgradeCost = _module.GetUpgradeCost();
        // Any earlier cant-afford message is cleared before the check.
        HideError(ERROR_CANT_AFFORD_MESSAGE.TermSubstitute(), "fabrication-cant-afford");

        if (!controller.ItemCheck("Alloy", upgradeCost))
        {
            DisplayError(ERROR_CANT_AFFORD_MESSAGE.TermSubstitute(), "fabrication-cant-afford");
            _alloyInfo.SetIsEnabled(true);
            return;
        }

        // With ProcessDuration 10 each tick adds about 0.33 percent, so the bar fills in roughly
        // ten seconds.
        ProcessDuration = 10;
        AnimateProgressBar();
        // The bar is already running when CanUpgrade refuses.
        if (!_module.CanUpgrade())
        {
            return;
        }
        // The player's alloy goes into the fabricator's console, which Upgrade pays the tier from.
        int owed = System.Math.Max(0, upgradeCost - _module.elementsModule.GetAmount(ElementType.Metals));
        // The shortfall is the cost minus the metals the module already holds, floored at 0: a
        // cost of 50 with 20 held destroys 30 Alloy and passes 30 Metals to the module; with 60
        // held nothing is taken.
        GameManager.Instance.LocalPlayer.playerNetworkActions.RpcDestroyInventoryItem("Alloy", owed);
        _module.elementsModule.Release(new ElementBundle(ElementType.Metals, owed));
        _module.Upgrade();
    }


    public void OnUpgradeStarted(int currentTier)
    {
        HideError(ERROR_CANT_AFFORD_MESSAGE.TermSubstitute(), "fabrication-cant-afford");
        OnUpgradeStarting();
    }

    public void OnUpgradeEnded(int currentTier)
    {
        _currentTierLabel.text = _tiers[currentTier];
        // At tier 5 this reads the empty last key.
        _nextTierLabel.text = _tiers[currentTier + 1];

        // With seven entries this holds from tier 5 upward, marking the root as maxed.
        if (currentTier + 1 >= _tiers.Count - 1 )
        {
            _root.AddToClassList(UPGRADE_MAX);
            _upgradeDescriptionLabel.text = "IT.WORKS_GOOD";
        }

        // A missing module reports 0 progress to the terminal header.
        _screen.SetTerminalHeaderProgress(_module == null ? 0 : _module.FormatOperationalWithPenalty());

        StopProgressAnimation();
    }

    public void OnAlloysUpdated(int alloys)
    {
        CheckErrors();
    }

    public void CheckErrors()
    {
        var controller = GameManager.Instance.LocalPlayer.InventoryController;

        if (ShopPanel.Selected == null)
        {
            // The first call only sets a placeholder selection, cost text and description, and
            // returns without installing an action.
            ShopPanel.Selected = new ItemVariation(_module.Item, 0, controller.Inventory);

            _upgradeCostLabel.text = _module.GetUpgradeCost().ToString();

            WriteUpgradeDescription();

            return;
        }

        int upgradeCost = _module.GetUpgradeCost();

        if (!controller.ItemCheck("Alloy", upgradeCost))
        {
            _alloyInfo.SetIsEnabled(true);
            _upgradeCostLabel.text = ERROR_CANT_AFFORD_MESSAGE.TermSubstitute();

            DisplayError(ERROR_CANT_AFFORD_MESSAGE.TermSubstitute(), "fabrication-cant-afford");
            // Clearing the action keeps a click from upgrading while Alloy is short.
            OnActionRequested = null;
            return;
        }

        HideError(ERROR_CANT_AFFORD_MESSAGE.TermSubstitute(), "fabrication-cant-afford");

        if (_module.IsFullyUpgraded())
        {
            // We end up Disabling here so that we know we need a more powerful alloy... well we should all know that.
            actionButton.SetEnabled(false);

            // The button is disabled and the action cleared together.
            OnActionRequested = null;
        }
        else
        {
            OnActionRequested = () => { OnActionButtonPressed(); };
        }
    }

    public void WriteUpgradeDescription()
    {
        if (_module.IsFullyUpgraded())
        {
            // A fully upgraded module is replaced by the first FabricatorModule on the terminal's
            // ship, which may be the same one.
            _module = _screen.CurrentTerminal._ship.ShipModules.OfType<FabricatorModule>().FirstOrDefault();
        }

        ShopPanel.Selected = new ItemVariation(_module.Item, 0, GameManager.Instance.LocalPlayer.InventoryController.Inventory);

        _upgradeCostLabel.text = _module.GetUpgradeCost().ToString();

        _upgradeDescriptionLabel.text = _module.GetUpgradeModuleString();
    }

    public void OnStatsUpdated()
    {
    }

    public override void SocketChanged(PurchasableItem item)
    {
        // Upgrades do not use the socket.
        return;
    }

    public override void Dispose()
    {
        // Removes the module events and the Alloy listener; _module and ShopPanel must be set.
        base.Dispose();
        _module.OnFabricatorUpgradeStarted -= OnUpgradeStarted;
        _module.OnFabricatorUpgradeEnded -= OnUpgradeEnded;
        ShopPanel.RemoveCommodityAmountListener(GameManager.Instance.LocalPlayer.InventoryController.Inventory, "Alloy", OnAlloysUpdated);
    }

    #endregion
}
