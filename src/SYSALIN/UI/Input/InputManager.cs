using UnityEngine;
using UnityEngine.UIElements;
using UI.Core;

namespace SYSALIN.UI.Input
{
    /// <summary>
    /// Keyboard navigation of the UI's grids.
    /// </summary>
    public static class InputManager
    {
        /// <summary>
        /// Moves the selection of the grid the event's element belongs to with the arrow keys:
        /// left and right by one item, up and down by one row. Other keys are left alone.
        /// </summary>
        public static void NavigateGridWith(KeyDownEvent evt)
        {
            GridScrollView grid = (evt.currentTarget as VisualElement)?.GetFirstOfType<GridScrollView>();
            if (grid == null || grid.ItemCount == 0)
                return;

            int index = grid.SelectedIndex < 0 ? 0 : grid.SelectedIndex;
            switch (evt.keyCode)
            {
                case KeyCode.LeftArrow:
                    grid.FocusItem(Mathf.Max(0, index - 1));
                    break;
                case KeyCode.RightArrow:
                    grid.FocusItem(index + 1);
                    break;
                case KeyCode.UpArrow:
                    grid.ScrollRows(-1);
                    break;
                case KeyCode.DownArrow:
                    grid.ScrollRows(1);
                    break;
                default:
                    return;
            }
            evt.StopPropagation();
        }
    }
}
