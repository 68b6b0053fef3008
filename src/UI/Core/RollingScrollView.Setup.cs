using System;
using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.Core
{
    public partial class RollingScrollView<ElementType>
    {
        /// <summary>
        /// The entries handed to the view one at a time through AddItem (not those of a whole
        /// SetupCount), in the order they came; ClearItems empties it.
        /// </summary>
        public readonly List<ElementType> ItemsAdded = new List<ElementType>();

        /// <summary>
        /// Readies the view: empty data, the prefab each row is made from, and the handler told
        /// when the selected entry is opened; then binds the view element to this controller.
        /// </summary>
        public void Init(VisualTreeAsset entryPrefab, Action<ElementType, VisualElement> onEntryOpened)
        {
            Init();
            ItemsAdded.Clear();
            EntryPrefab = entryPrefab;
            if (onEntryOpened != null)
            {
                OnEntryOpened += onEntryOpened;
            }

            Ve?.Init(this, SortableData.Count);
        }

        /// <summary>
        /// Selects the entry at the given index of the shown data without telling the click
        /// handlers; an index outside the data (such as -1) clears the selection.
        /// </summary>
        public void SetSelected(int index)
        {
            if (SortableData == null || index < 0 || index >= SortableData.Count)
            {
                UnselectCurrent();
                SelectedItem = null;
                SelectedElementRoot = null;
                return;
            }

            var element = SortableData[index];
            SelectWithoutNotify(element);
            if (SelectedItem == null || !SelectedItem.Equals(element))
            {
                // Not among the visible rows yet: kept as the selection, marked when it is bound.
                UnselectCurrent();
                SelectedElementRoot = null;
                SelectedItem = element;
                element.OnSelected();
            }
        }

        /// <summary>
        /// Adds one entry to the shown data and remembers it in ItemsAdded.
        /// </summary>
        public void AddItem(ElementType element)
        {
            if (element == null)
            {
                return;
            }

            SortableData ??= new List<ElementType>();
            SortableData.Add(element);
            ItemsAdded.Add(element);
            if (Ve != null)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Empties the shown data and the added entries and drops the selection.
        /// </summary>
        public void ClearItems()
        {
            UnselectCurrent();
            SelectedItem = null;
            SelectedElementRoot = null;
            ItemsAdded.Clear();
            SortableData ??= new List<ElementType>();
            SortableData.Clear();
            if (Ve != null)
            {
                Refresh();
            }
        }
    }
}
