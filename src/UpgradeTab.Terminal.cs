using UI.Core;
using UnityEngine.UIElements;

/// <summary>
/// UpgradeTab as the fabricator terminal drives it.
/// </summary>
public partial class UpgradeTab
{
    /// <summary>
    /// Opens the tab: binds its labels, hears the fabricator's upgrades, shows the next upgrade
    /// and binds the action whenever the player's alloy affords it.
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        _root ??= root;
        _currentTierLabel ??= root.Q<Label>("CurrentTier");
        _nextTierLabel ??= root.Q<Label>("NextTier");
        _upgradeCostLabel ??= root.Q<Label>("UpgradeCost");
        _upgradeDescriptionLabel ??= root.Q<Label>("UpgradeDescription");
        _screen ??= root.panel.visualTree.GetScreenUI<Gameplay.Terminals.TerminalScreen>();
        _module.OnFabricatorUpgradeStarted += OnUpgradeStarted;
        _module.OnFabricatorUpgradeEnded += OnUpgradeEnded;
        WriteUpgradeDescription();
        ShopPanel.AddCommodityAmountListener(GameManager.Instance.LocalPlayer.InventoryController.Inventory, "Alloy", OnAlloysUpdated);
    }
}
