using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Scrolling a list by items, and turning on a tab ribbon's selection callbacks from any of its parts.
    /// </summary>
    public static class ListAndRibbonExtensions
    {
        /// <summary>
        /// Scrolls the list by the delta; with centerOnItem, by one item in the delta's direction,
        /// so that item's row lies at the top.
        /// </summary>
        public static void ScrollBy(this BaseVerticalCollectionView list, float delta, bool centerOnItem = false)
        {
            int count = list.itemsSource == null ? 0 : list.itemsSource.Count;
            if (delta == 0f || count == 0)
            {
                return;
            }

            float itemHeight = list.fixedItemHeight > 0f ? list.fixedItemHeight : 1f;
            float offset = list.scrollView.scrollOffset.y + delta;
            if (centerOnItem)
            {
                int current = Mathf.RoundToInt(list.scrollView.scrollOffset.y / itemHeight);
                offset = Mathf.Clamp(current + (delta > 0f ? 1 : -1), 0, count - 1) * itemHeight;
            }

            list.scrollView.scrollOffset = new Vector2(list.scrollView.scrollOffset.x, Mathf.Clamp(offset, 0f, (count - 1) * itemHeight));
        }

        /// <summary>
        /// Selections of the tab ribbon this element belongs to (itself or its nearest ribbon
        /// ancestor) and of the ribbons inside it report through OnTabSelection again.
        /// </summary>
        public static void FinishCallback(this VisualElement element)
        {
            for (VisualElement e = element; e != null; e = e.parent)
            {
                if (e is TabsRibbon owner)
                {
                    owner.FinishCallback();
                    break;
                }
            }

            element.Query<TabsRibbon>().ForEach(ribbon => ribbon.FinishCallback());
        }
    }
}
