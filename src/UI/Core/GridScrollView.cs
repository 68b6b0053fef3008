using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// A scrolling grid of items with one selected item. Items are added one by one or made and
    /// bound from an items source; the column count follows the laid-out width, so rows can be
    /// selected and the selection moved a row at a time.
    /// </summary>
    public class GridScrollView : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<GridScrollView, UxmlTraits> { }

        public new class UxmlTraits : VisualElement.UxmlTraits
        {
            public UxmlIntAttributeDescription Columns = new UxmlIntAttributeDescription { name = "columns", defaultValue = 1 };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
                ((GridScrollView)ve).Columns = Columns.GetValueFromBag(bag, cc);
            }
        }

        public const string GRID_ITEM_STYLE = "grid-scroll-view__item";
        public const string SELECTED_STYLE = "grid-scroll-view__item--selected";

        public readonly ScrollView BaseView;
        public int Columns = 1;
        public int _selectedIndex = -1;
        public bool _initialFocus = true;
        public bool _removeSelection;

        public Func<VisualElement> makeGridItem;
        public Action<VisualElement, int> bindGridItem;
        public IList _gridItemsSource;

        public event Action<int, VisualElement> itemClicked;

        public GridScrollView()
        {
            focusable = true;
            BaseView = new ScrollView { name = "grid-scroll-view" };
            hierarchy.Add(BaseView);
            RegisterCallback<FocusOutEvent>(_ =>
            {
                if (_removeSelection)
                    SelectedIndex = -1;
            });
        }

        public override VisualElement contentContainer => BaseView.contentContainer;

        public int ItemCount => BaseView.contentContainer.childCount;

        /// <summary>
        /// The selected item: what its element stands for (the element's userData), else the
        /// element; null with nothing selected.
        /// </summary>
        public object SelectedItem => _selectedIndex >= 0 && _selectedIndex < ItemCount ? BaseView.contentContainer[_selectedIndex].userData ?? BaseView.contentContainer[_selectedIndex] : null;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value >= 0 && value < ItemCount ? value : -1;
                int i = 0;
                foreach (VisualElement item in BaseView.contentContainer.Children())
                {
                    item.EnableInClassList(SELECTED_STYLE, i == _selectedIndex);
                    i++;
                }
            }
        }

        /// <summary>The column of the selected item in its row, or -1 with nothing selected.</summary>
        public int SelectedSlot => _selectedIndex < 0 ? -1 : _selectedIndex % Math.Max(1, Columns);

        /// <summary>
        /// Setting a source remakes every item with makeGridItem and binds it to its index; with
        /// initial focus on, the first item is selected.
        /// </summary>
        public IList gridItemsSource
        {
            get => _gridItemsSource;
            set
            {
                _gridItemsSource = value;
                BaseView.contentContainer.Clear();
                _selectedIndex = -1;
                if (value == null || makeGridItem == null)
                    return;
                for (int i = 0; i < value.Count; i++)
                {
                    VisualElement item = makeGridItem();
                    bindGridItem?.Invoke(item, i);
                    AddItem(item);
                }
                if (_initialFocus && ItemCount > 0)
                    SelectedIndex = 0;
            }
        }

        public void AddItem(VisualElement item)
        {
            item.AddToClassList(GRID_ITEM_STYLE);
            item.RegisterCallback<ClickEvent>(_ => OnItemClicked(item));
            BaseView.contentContainer.Add(item);
        }

        public void OnItemClicked(VisualElement item)
        {
            int index = indexOf(item);
            SelectedIndex = index;
            itemClicked?.Invoke(index, item);
        }

        public int indexOf(VisualElement item) => BaseView.contentContainer.IndexOf(item);

        public void SetSelection(int index) => SelectedIndex = index;

        public void SetSelectionByIndex(int index) => SelectedIndex = index;

        public void SetFlags(bool initial_focus, bool remove_selection)
        {
            _initialFocus = initial_focus;
            _removeSelection = remove_selection;
        }

        public void ResetFocus()
        {
            SelectedIndex = -1;
            BaseView.scrollOffset = Vector2.zero;
        }

        public void InitializeGrid()
        {
            BaseView.UnregisterCallback<GeometryChangedEvent>(OnContainerRecalculated);
            BaseView.RegisterCallback<GeometryChangedEvent>(OnContainerRecalculated);
            SelectedIndex = _selectedIndex;
        }

        /// <summary>The column count is how many items of the first item's width fit in a row.</summary>
        public void OnContainerRecalculated(GeometryChangedEvent evt)
        {
            VisualElement first = BaseView.contentContainer.Children().FirstOrDefault();
            if (first == null || first.layout.width <= 0f)
                return;
            Columns = Math.Max(1, Mathf.FloorToInt(BaseView.contentContainer.layout.width / first.layout.width));
        }

        public void SelectRow(int row)
        {
            SelectedIndex = row * Math.Max(1, Columns);
            ScrollToItem(_selectedIndex);
        }

        public void ScrollToItem(int index)
        {
            if (index >= 0 && index < ItemCount)
                BaseView.ScrollTo(BaseView.contentContainer[index]);
        }

        /// <summary>Selects, scrolls to and focuses an item; an index past the end takes the last one.</summary>
        public void FocusItem(int index)
        {
            SelectedIndex = Math.Min(index, ItemCount - 1);
            ScrollToItem(_selectedIndex);
            Focus();
        }

        /// <summary>Adds up and down buttons that keep scrolling a row while held.</summary>
        public void UseRepeatButtons()
        {
            if (hierarchy.childCount > 1)
                return;
            hierarchy.Insert(0, new RepeatButton(() => ScrollRows(-1), 300, 100) { name = "grid-scroll-up" });
            hierarchy.Add(new RepeatButton(() => ScrollRows(1), 300, 100) { name = "grid-scroll-down" });
        }

        public void ScrollRows(int rows)
        {
            int index = Mathf.Clamp((_selectedIndex < 0 ? 0 : _selectedIndex) + rows * Math.Max(1, Columns), 0, ItemCount - 1);
            if (index < 0)
                return;
            SelectedIndex = index;
            ScrollToItem(index);
        }
    }
}
