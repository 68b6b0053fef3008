using UnityEngine.UIElements;

/// <summary>
/// A small box showing one craftable item, as a task's reward row lists them.
/// </summary>
public class PurchasableItemBox : VisualElement
{
    public const string PURCHASABLE_ITEM_BOX = "purchasable-item-box";
    public const string PURCHASABLE_ITEM_BOX_ICON = "purchasable-item-box__icon";

    public readonly CraftableItem Item;
    public readonly VisualElement Icon;

    public PurchasableItemBox(CraftableItem item)
    {
        Item = item;
        AddToClassList(PURCHASABLE_ITEM_BOX);

        Icon = new VisualElement();
        Icon.AddToClassList(PURCHASABLE_ITEM_BOX_ICON);
        Add(Icon);
    }
}
