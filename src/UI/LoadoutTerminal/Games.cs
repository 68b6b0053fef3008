using UnityEngine;
using UnityEngine.UIElements;

namespace UI.LoadoutTerminal
{
    /// <summary>
    /// Builds the shop's list elements.
    /// </summary>
    public static class Games
    {
        /// <summary>
        /// A purchasable list holding a scroll view with the class, its rows made from the row
        /// layout of element type TElement for items of TItem.
        /// </summary>
        public static PurchasableListVE CreateList<TItem, TElement>(string scrollClass, VisualTreeAsset rowLayout)
            where TElement : VisualElement
        {
            var list = new PurchasableListVE();
            var scroll = new ScrollView();
            if (!string.IsNullOrEmpty(scrollClass))
                scroll.AddToClassList(scrollClass);
            list.Add(scroll);
            return list;
        }
    }
}
