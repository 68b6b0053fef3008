// Stand-in for the engine's UI (UnityEngine.UIElements): ScrollView, Scroller and ListView; no layout, so every list item is made and bound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UIElements
{
    public enum ScrollViewMode { Vertical, Horizontal, VerticalAndHorizontal }
    public enum ScrollerVisibility { Auto, AlwaysVisible, Hidden }
    public enum SelectionType { None, Single, Multiple }
    public enum AlternatingRowBackground { None, ContentOnly, All }
    public enum CollectionVirtualizationMethod { FixedHeight, DynamicHeight }
    public enum ListViewReorderMode { Simple, Animated }

    /// <summary>A scroll bar: a value between lowValue and highValue.</summary>
    public class Scroller : VisualElement
    {
        public static readonly string ussClassName = "unity-scroller";

        public Scroller() : this(0f, 0f, null) { }

        public Scroller(float lowValue, float highValue, Action<float> valueChanged, SliderDirection direction = SliderDirection.Vertical)
        {
            AddToClassList(ussClassName);
            this.direction = direction;
            this.valueChanged = valueChanged;
            slider = new Slider(lowValue, highValue, direction) { name = "unity-slider" };
            slider.RegisterValueChangedCallback(e => this.valueChanged?.Invoke(e.newValue));
            hierarchy.Add(slider);
        }

        public event Action<float> valueChanged;
        public Slider slider { get; }
        public SliderDirection direction { get; set; }
        public float lowValue { get => slider.lowValue; set => slider.lowValue = value; }
        public float highValue { get => slider.highValue; set => slider.highValue = value; }
        public float pageSize { get => slider.pageSize; set => slider.pageSize = value; }

        /// <summary>The scroll position; clamped to the range, as the slider clamps it.</summary>
        public float value
        {
            get => slider.value;
            set
            {
                var old = slider.value;
                slider.SetValueWithoutNotify(value);
                if (!old.Equals(slider.value)) valueChanged?.Invoke(slider.value);
            }
        }

        /// <summary>
        /// The body is empty in this stub; Unity enables the scroller only when factor is below 1
        /// and sizes the slider's dragger by it.
        /// </summary>
        public void Adjust(float factor) { }
        public void ScrollPageUp() => ScrollPageUp(1f);
        public void ScrollPageDown() => ScrollPageDown(1f);
        public void ScrollPageUp(float factor) => value -= factor * slider.pageSize;
        public void ScrollPageDown(float factor) => value += factor * slider.pageSize;
    }

    /// <summary>A scrolled viewport onto a content container; the offset is kept, nothing is laid out.</summary>
    public class ScrollView : VisualElement
    {
        public static readonly string ussClassName = "unity-scroll-view";
        private readonly VisualElement _content;
        private Vector2 _offset;

        public ScrollView() : this(ScrollViewMode.Vertical) { }

        public ScrollView(ScrollViewMode scrollViewMode)
        {
            AddToClassList(ussClassName);
            mode = scrollViewMode;
            contentViewport = new VisualElement { name = "unity-content-viewport" };
            _content = new VisualElement { name = "unity-content-container" };
            contentViewport.Add(_content);
            var contentAndVerticalScroll = new VisualElement { name = "unity-content-and-vertical-scroll-container" };
            contentAndVerticalScroll.Add(contentViewport);
            hierarchy.Add(contentAndVerticalScroll);
            // These ranges stay at 0 to float.MaxValue and both scrollers stay hidden. Unity
            // instead recomputes the ranges from content and viewport sizes and shows the
            // scrollers according to the visibility settings.
            horizontalScroller = new Scroller(0f, float.MaxValue, v => SetOffset(new Vector2(v, _offset.y)), SliderDirection.Horizontal) { name = "unity-horizontal-scroller" };
            verticalScroller = new Scroller(0f, float.MaxValue, v => SetOffset(new Vector2(_offset.x, v)), SliderDirection.Vertical) { name = "unity-vertical-scroller" };
            contentAndVerticalScroll.Add(verticalScroller);
            hierarchy.Add(horizontalScroller);
            horizontalScroller.visible = false;
            verticalScroller.visible = false;
        }

        public override VisualElement contentContainer => _content;
        public VisualElement contentViewport { get; }
        public Scroller horizontalScroller { get; }
        public Scroller verticalScroller { get; }
        public ScrollViewMode mode { get; set; }
        public ScrollerVisibility horizontalScrollerVisibility { get; set; }
        public ScrollerVisibility verticalScrollerVisibility { get; set; }
        public float scrollDecelerationRate { get; set; } = 0.135f;
        public float elasticity { get; set; } = 0.1f;
        public float horizontalPageSize { get; set; } = -1f;
        public float verticalPageSize { get; set; } = -1f;
        public float mouseWheelScrollSize { get; set; } = 18f;
        public TouchScrollBehavior touchScrollBehavior { get; set; }
        public NestedInteractionKind nestedInteractionKind { get; set; }

        public Vector2 scrollOffset
        {
            get => _offset;
            set
            {
                horizontalScroller.slider.SetValueWithoutNotify(value.x);
                verticalScroller.slider.SetValueWithoutNotify(value.y);
                SetOffset(new Vector2(horizontalScroller.value, verticalScroller.value));
            }
        }

        private void SetOffset(Vector2 offset)
        {
            _offset = offset;
            _content.style.translate = new Translate(-offset.x, -offset.y);
        }

        /// <summary>Brings a descendant into view: its top-left becomes the offset (no viewport size is known).</summary>
        public void ScrollTo(VisualElement child)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (!_content.Contains(child)) throw new ArgumentException("Cannot scroll to a VisualElement that's not a child of the ScrollView content-container.");
            float x = 0f, y = 0f;
            for (var e = child; e != null && e != _content; e = e.parent)
            {
                x += e.layout.x;
                y += e.layout.y;
            }
            scrollOffset = new Vector2(mode == ScrollViewMode.Vertical ? _offset.x : x, mode == ScrollViewMode.Horizontal ? _offset.y : y);
        }

        public enum TouchScrollBehavior { Unrestricted, Elastic, Clamped }
        public enum NestedInteractionKind { Default, StopScrolling, ForwardScrolling }
    }

    /// <summary>A list of items made by makeItem and bound by bindItem, one per entry of itemsSource.</summary>
    public abstract class BaseVerticalCollectionView : BindableElement
    {
        private readonly List<int> _selected = new List<int>();
        private IList _itemsSource;

        protected BaseVerticalCollectionView()
        {
            scrollView = new ScrollView { name = "unity-collection-view__scroll-view" };
            hierarchy.Add(scrollView);
            focusable = true;
            RegisterCallback<ClickEvent>(OnItemClicked);
            RegisterCallback<NavigationSubmitEvent>(e => ChooseSelection());
        }

        /// <summary>A click on an item selects it; a double click chooses it.</summary>
        private void OnItemClicked(ClickEvent evt)
        {
            if (!enabledInHierarchy || !(evt.target is VisualElement hit)) return;
            var items = scrollView.contentContainer;
            for (var e = hit; e != null && e != this; e = e.parent)
            {
                if (e.parent != items) continue;
                int index = items.IndexOf(e);
                // Modifier keys are ignored, so every click selects just this item. Unity adds to
                // or extends the selection with Ctrl or Shift in Multiple mode.
                SetSelection(index);
                if (evt.clickCount >= 2) ChooseSelection();
                return;
            }
        }

        public ScrollView scrollView { get; }
        public override VisualElement contentContainer => null;

        public IList itemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                itemsSourceChanged?.Invoke();
                Rebuild();
            }
        }

        public Func<VisualElement> makeItem { get; set; }
        public Action<VisualElement, int> bindItem { get; set; }
        public Action<VisualElement, int> unbindItem { get; set; }
        public Action<VisualElement> destroyItem { get; set; }
        /// <summary>
        /// Unlike Unity, this stub only stores fixedItemHeight, reorderable, showBorder and the row
        /// background setting, and never sizes or styles an item from them.
        /// </summary>
        public float fixedItemHeight { get; set; } = 22f;
        public SelectionType selectionType { get; set; } = SelectionType.Single;
        public bool reorderable { get; set; }
        public bool showBorder { get; set; }
        public bool horizontalScrollingEnabled { get; set; }
        public AlternatingRowBackground showAlternatingRowBackgrounds { get; set; }
        public CollectionVirtualizationMethod virtualizationMethod { get; set; }

        public event Action<IEnumerable<object>> itemsChosen;
        public event Action<IEnumerable<object>> selectionChanged;
        public event Action<IEnumerable<int>> selectedIndicesChanged;
        public event Action<int, int> itemIndexChanged;
        public event Action itemsSourceChanged;

        public event Action<IEnumerable<object>> onItemsChosen { add => itemsChosen += value; remove => itemsChosen -= value; }
        public event Action<IEnumerable<object>> onSelectionChange { add => selectionChanged += value; remove => selectionChanged -= value; }
        public event Action<IEnumerable<int>> onSelectedIndicesChange { add => selectedIndicesChanged += value; remove => selectedIndicesChanged -= value; }

        public int selectedIndex
        {
            get => _selected.Count == 0 ? -1 : _selected[0];
            set => SetSelection(value);
        }

        public IEnumerable<int> selectedIndices => _selected.ToList();
        public object selectedItem => selectedIndex >= 0 && _itemsSource != null && selectedIndex < _itemsSource.Count ? _itemsSource[selectedIndex] : null;
        public IEnumerable<object> selectedItems => _selected.Where(i => _itemsSource != null && i < _itemsSource.Count).Select(i => _itemsSource[i]).ToList();

        /// <summary>Remakes every item from the source.</summary>
        public virtual void Rebuild()
        {
            var oldItems = scrollView.Children().ToList();
            for (int i = 0; i < oldItems.Count; i++)
            {
                unbindItem?.Invoke(oldItems[i], i);
                destroyItem?.Invoke(oldItems[i]);
            }
            scrollView.Clear();
            if (_itemsSource == null || makeItem == null) return;
            for (int i = 0; i < _itemsSource.Count; i++)
            {
                var item = makeItem();
                if (item == null) continue;
                scrollView.Add(item);
                bindItem?.Invoke(item, i);
            }
            _selected.RemoveAll(i => i >= _itemsSource.Count);
        }

        /// <summary>Binds every item again, making or dropping items when the source has grown or shrunk.</summary>
        public void RefreshItems()
        {
            int have = scrollView.childCount;
            int want = _itemsSource?.Count ?? 0;
            if (have != want || makeItem == null)
            {
                Rebuild();
                return;
            }
            for (int i = 0; i < want; i++)
            {
                var item = scrollView[i];
                unbindItem?.Invoke(item, i);
                bindItem?.Invoke(item, i);
            }
        }

        public void RefreshItem(int index)
        {
            if (index < 0 || index >= scrollView.childCount) return;
            unbindItem?.Invoke(scrollView[index], index);
            bindItem?.Invoke(scrollView[index], index);
        }

        [Obsolete("Use RefreshItems or Rebuild.")]
        public void Refresh() => Rebuild();

        public VisualElement GetRootElementForIndex(int index) => index >= 0 && index < scrollView.childCount ? scrollView[index] : null;

        public void ScrollToItem(int index)
        {
            var item = GetRootElementForIndex(index < 0 ? scrollView.childCount - 1 : index);
            if (item != null) scrollView.ScrollTo(item);
        }

        public void ScrollTo(VisualElement visualElement) => scrollView.ScrollTo(visualElement);

        public void SetSelection(int index)
        {
            if (index < 0) ClearSelection();
            else SetSelection(new[] { index });
        }

        public void SetSelection(IEnumerable<int> indices) => SetSelectionInternal(indices, true);
        public void SetSelectionWithoutNotify(IEnumerable<int> indices) => SetSelectionInternal(indices, false);

        public void AddToSelection(int index)
        {
            if (selectionType == SelectionType.None || _selected.Contains(index)) return;
            if (selectionType == SelectionType.Single) _selected.Clear();
            _selected.Add(index);
            NotifySelection();
        }

        public void RemoveFromSelection(int index)
        {
            if (_selected.Remove(index)) NotifySelection();
        }

        public void ClearSelection()
        {
            if (_selected.Count == 0) return;
            _selected.Clear();
            NotifySelection();
        }

        private void SetSelectionInternal(IEnumerable<int> indices, bool notify)
        {
            if (selectionType == SelectionType.None) return;
            var list = (indices ?? Enumerable.Empty<int>()).Where(i => i >= 0).Distinct().ToList();
            if (selectionType == SelectionType.Single && list.Count > 1) list = list.Take(1).ToList();
            if (list.SequenceEqual(_selected)) return;
            _selected.Clear();
            _selected.AddRange(list);
            if (notify) NotifySelection();
        }

        private void NotifySelection()
        {
            selectedIndicesChanged?.Invoke(selectedIndices);
            selectionChanged?.Invoke(selectedItems);
        }

        /// <summary>Chooses the selected items, as a double click or submit does.</summary>
        protected void ChooseSelection() => itemsChosen?.Invoke(selectedItems);
    }

    public abstract class BaseListView : BaseVerticalCollectionView
    {
        public bool showFoldoutHeader { get; set; }
        public string headerTitle { get; set; }
        /// <summary>
        /// Unity draws a foldout header and an add/remove footer from these settings; this stub
        /// only stores them.
        /// </summary>
        public bool showAddRemoveFooter { get; set; }
        public bool showBoundCollectionSize { get; set; } = true;
        public ListViewReorderMode reorderMode { get; set; }
    }

    public class ListView : BaseListView
    {
        public new static readonly string ussClassName = "unity-list-view";

        public ListView() { AddToClassList(ussClassName); }

        public ListView(IList itemsSource, float itemHeight = -1f, Func<VisualElement> makeItem = null, Action<VisualElement, int> bindItem = null)
            : this()
        {
            if (itemHeight > 0f) fixedItemHeight = itemHeight;
            this.makeItem = makeItem;
            this.bindItem = bindItem;
            this.itemsSource = itemsSource;
        }

        /// <summary>Whether item changes animate; kept only.</summary>
        public bool animationEnabled { get; set; }
    }
}
