/*
 * Handles an item placed in the recycle socket. An empty socket shows the empty warning and the
 * player's Alloy amount, and an item that is neither recyclable nor an empty crate shows the
 * wrong-item warning and the default recycle value. An accepted item calls OnValidItemInserted and
 * shows how much Alloy would not fit. The two delegates at the end are set by the owner of the
 * tab.
 */
using Client;
using Client.Player.Interactions;
using UI.LoadoutTerminal;
using UI.Settings;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// This is the recycle tab sub-class for the fabricator terminal.
/// </summary>
public partial class RecycleTab : FabricatorActionTab
{
    public const string WARNING_EMPTY = "#Fabricator_Error_Empty";
    public const string WARNING_WRONG_ITEM = "#Fabricator_Error_Cant_Recycle";

    public const string EMPTY_STYLES = "recycle-error-empty";


    public GenericContextInfoDisplayer _socket;
    public GenericContextInfoDisplayer _output;

    public ContextInfo _alloy;

    public VisualElement _socketIcon;
    public VisualElement _learningDescription;
    public VisualElement _blueprintCostDescription;
    public Label _alloyCost;
    public Label _blueprintAlloyCost;
    
    public TabsRibbon fabricatorModeTabs;
    public BooleanSettingsEntryVE _autoRecycleContainer;
    public Toggle _autoRecycleToggle;

    public PurchasableItem _currentItem;

    public override void SocketChanged(PurchasableItem item)
    {
        var inventory = GameManager.Instance.LocalPlayer.InventoryController;
        bool empty = item == null;
        ChangedWorking(!empty);
        OnActionRequested = null;

        // _currentItem keeps the last socketed item; emptying the socket does not clear it.
        if (!empty)
            _currentItem = item;

        _socketIcon.RemoveFromClassList(EMPTY_STYLES);

        if (empty)
        {
            DisplayError(WARNING_EMPTY.TermSubstitute(), EMPTY_STYLES);
            _alloyCost.RemoveFromClassList(EMPTY_STYLES);

            _socket.Show((ContextInfo)null);
            _alloyCost.text = inventory.Inventory.GetAmount("Alloy").ToString();
            return;
        }

        _socket.Show(item.Context);

        // Matches a CratePurchaseItem whose Empty is true; such a crate is accepted even when its
        // asset disallows recycling.
        bool isEmptyCrate = item is CratePurchaseItem { Empty: true };

        // Item can't be recycled
        if (!item.FabricateableAsset.AllowedInRecycling && !isEmptyCrate)
        {
            DisplayError(WARNING_WRONG_ITEM.TermSubstitute(), EMPTY_STYLES);

            _alloyCost.AddToClassList(EMPTY_STYLES);
            _alloyCost.text =  Globals._defaultRecycleValue.ToString();

            return;
        }
        // Invoke on a null delegate throws, so OnValidItemInserted must be assigned before an
        // accepted item arrives.
        OnValidItemInserted();

        HideError(WARNING_EMPTY.TermSubstitute(), EMPTY_STYLES);
        
        _alloyCost.RemoveFromClassList(EMPTY_STYLES);

        // The profit is taken from the free Alloy space, and a negative result is shown as the
        // overflow. With space 20 and profit 25 the label shows "5"; with space 30 it shows "0".
        int remainingCost = inventory.Inventory.RemainingSpace("Alloy") - _currentItem.RecalculateAuctionProfit();
        _alloyCost.text = remainingCost <= 0 ? (-remainingCost).ToString() : 0.ToString();
    }
    
    public void InsertedItemWasBlankCrate(bool wasBlank)
    {
        // A blank crate disables tab 0 of the mode ribbon.
        fabricatorModeTabs.SetTabState(0, !wasBlank);
    }

    public void AutoRecycleChanged(ChangeEvent<bool> evt)
    {
        SetAutoRecycleAllowance.Invoke(evt.newValue);
    }

    public System.Action<bool> SetAutoRecycleAllowance;
    public System.Action OnValidItemInserted;
}
