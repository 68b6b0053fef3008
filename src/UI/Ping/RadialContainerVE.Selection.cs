using UnityEngine.UIElements;

namespace UI.Ping
{
    public partial class RadialContainerVE
    {
        /// <summary>
        /// The index of the item the menu around the ring points at; -1 while it points at none
        /// (its turn cleared) or the ring is empty.
        /// </summary>
        public int Selected
        {
            get
            {
                if (parent == null || items.Count == 0 || parent.style.rotate.keyword != StyleKeyword.Undefined)
                    return -1;
                return GetSelectionIndex(parent.resolvedStyle.rotate.angle.value);
            }
        }

        /// <summary>
        /// Clears the menu's turn, so that it points at no item.
        /// </summary>
        public void Deselect()
        {
            if (parent != null)
                parent.style.rotate = StyleKeyword.Null;
        }
    }
}
