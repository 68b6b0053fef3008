using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    public partial class RollingScrollView<ElementType> : IRollingScrollViewController
        where ElementType : class, RollingScrollViewElement
    {
        #region Static Constants

        public const string SELECT_STYLE = "unity-collection-view__item--selected";

        #endregion

        #region Instance Fields

        public RollingScrollViewVE Ve;
        public VisualTreeAsset _entryPrefab;
        public List<ElementType> SortableData;
        System.Collections.ICollection IRollingScrollViewController.SortableData => SortableData;
        public List<ElementType> UnsortableData;
        public readonly Dictionary<VisualElement, ElementType> _visibleElements = new();

        public ElementType SelectedItem;
        public VisualElement SelectedElementRoot;

        #endregion

        #region Events

        private Action<ElementType> _entryClickedInternal;

        public VisualTreeAsset EntryPrefab
        {
            get => _entryPrefab;
            set
            {
                _entryPrefab = value;
            }
        }

        private Action<ElementType, VisualElement> _entryOpenedInternal;

        public event Action<ElementType> OnEntryClicked
        {
            add => _entryClickedInternal += value;
            remove => _entryClickedInternal -= value;
        }

        public event Action<ElementType, VisualElement> OnEntryOpened
        {
            add => _entryOpenedInternal += value;
            remove => _entryOpenedInternal -= value;
        }

        #endregion

        #region Sorting Info

        public Comparison<ElementType> _activeSort;
        public bool _refreshing;

        public Task<bool> HasUGCPrivilege
        {
            get
            {
                var task = new Task<bool>(() => _refreshing);

                task.ContinueWith(OnPrivilegeChecked);
                task.Start();
                return task;
            }
        }

        #endregion

        #region CALLBACKS

        public Dictionary<VisualElement, EventCallback<PointerEnterEvent>> _enterEvents = new();

        #endregion


        #region Initialization

        public void Init()
        {
            SortableData = new List<ElementType>();
            UnsortableData = new List<ElementType>();
        }

        /// <summary>
        /// How many entries can be selected at once.
        /// </summary>
        public SelectionType SelectionType = SelectionType.Single;

        /// <summary>
        /// Shows the given entries: the list becomes the view's data and the rows are set up for its count in the laid-out viewport and rebuilt.
        /// </summary>
        public void SetupCount(List<ElementType> data)
        {
            SortableData = data ?? new List<ElementType>();
            Ve.FillViewport();
            Refresh();
        }

        /// <summary>
        /// While inactive the view takes no input.
        /// </summary>
        public void SetScrollActive(bool active)
        {
            Ve?.SetEnabled(active);
        }

        public void Refresh()
        {
            Sort(_activeSort);
            Ve.UpdateItems(SortableData.Count);
        }

        public void Sort(Comparison<ElementType> sortFunc)
        {
            _activeSort = sortFunc;
            if (sortFunc != null)
                SortableData.Sort(sortFunc);
            Ve.UpdateScrollerRange();
        }

        public void RebindAt(int index, VisualElement elementRoot, Dictionary<string, VisualElement> ves,
            Dictionary<string, TextElement> labels, bool censor = false)
        {
            var element = SortableData[index];

            var root = elementRoot;
            root.pickingMode = PickingMode.Position;

            // Kind of unfortunate, but we need a way to check if the callback exists or not.
            // This check only will occur as a way to create a new one if needed, and is determined by if a value was added to the visible elements list or not
            if (!_visibleElements.ContainsKey(root))
            {
                var roomField = root;

                if (!_enterEvents.TryGetValue(root, out var ev))
                    _enterEvents[root] = ev = _ => Hover(element, roomField, censor);

                root.UnregisterCallback(ev);
                root.RegisterCallback(ev);
            }


            element.BindToVE(root, ves, labels, censor);

            _visibleElements[root] = element;
        }

        public void Hover(ElementType element, VisualElement roomField, bool censor = false)
        {
            if (element == null || roomField == null)
                return;

            roomField.Focus();
        }

        public void PreRebind()
        {
            foreach (var element in Ve.ContentContainer.Children())
            {
                element.RemoveFromClassList(SELECT_STYLE);
            }
        }

        public void PostRebind()
        {
            FindSelectedItemAmongVisible();
        }

        public void FindSelectedItemAmongVisible()
        {
            SelectedElementRoot = null;
            foreach (var visibleItem in _visibleElements)
            {
                if (visibleItem.Value == null || SelectedItem == null || !visibleItem.Value.Equals(SelectedItem))
                    continue;

                SelectedElementRoot = visibleItem.Key;
                break;
            }

            if (SelectedElementRoot == null)
            {
                SelectedItem = null;
                return;
            }

            SelectedElementRoot.AddToClassList(SELECT_STYLE);
        }

        public void Select(ElementType element)
        {
            foreach (var visibleItem in _visibleElements)
            {
                if (visibleItem.Value == null || !visibleItem.Value.Equals(element))
                    continue;

                Select(visibleItem.Key);
                break;
            }
        }

        public void Select(VisualElement elementRoot)
        {
            try
            {
                AudioSystem.PlayInternal("OnClick", AudioPlayType.Single);
                SelectedItem?.OnDeselected();
                SelectedElementRoot?.RemoveFromClassList(SELECT_STYLE);

                SelectedItem = _visibleElements[elementRoot];

                if (SelectedItem == null)
                {
                    return;
                }

                SelectedElementRoot = elementRoot;
                SelectedElementRoot.AddToClassList(SELECT_STYLE);
                SelectedItem.OnSelected();
                _entryClickedInternal?.Invoke(SelectedItem);
            }
            catch (Exception e)
            {
                SettingsManager.LogError(e);
            }
        }


        public void SelectWithoutNotify(ElementType element)
        {
            foreach (var visibleItem in _visibleElements)
            {
                if (visibleItem.Value == null || !visibleItem.Value.Equals(element))
                    continue;

                SelectWithoutNotify(visibleItem.Key, element);
                break;
            }
        }

        public void SelectWithoutNotify(VisualElement elementRoot, ElementType element)
        {
            if (SelectedElementRoot != null)
            {
                SelectedElementRoot.RemoveFromClassList(SELECT_STYLE);
                SelectedItem.OnDeselected();
            }

            SelectedItem = element;

            if (SelectedItem == null)
            {
                return;
            }

            SelectedElementRoot = elementRoot;
            SelectedElementRoot.AddToClassList(SELECT_STYLE);
            SelectedItem.OnSelected();
        }

        public void UnselectCurrent()
        {
            Unselect(SelectedElementRoot);
        }

        public void Unselect(VisualElement selectedElement)
        {
            if (selectedElement == null)
                return;

            _visibleElements.TryGetValue(selectedElement, out var element);

            if (element == null)
                return;

            element.OnDeselected();

            selectedElement.RemoveFromClassList(SELECT_STYLE);
        }

        public void OpenSelected()
        {
            if (SelectedElementRoot == null)
                return;

            _entryOpenedInternal?.Invoke(SelectedItem, SelectedElementRoot);
        }

        #endregion

        #region Callback Functions

        public void OnPrivilegeChecked(Task<bool> x)
        {
            _refreshing = true;
        }

        #endregion
    }


    public partial class RollingScrollViewVE : StateVE, NavigatableVE
    {
        public class KeyBindTraits : UxmlTraits
        {
            public UxmlFloatAttributeDescription ElementHeight = new()
            {
                name = "element-height", defaultValue = 50
            };

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);

                var rv = (RollingScrollViewVE)ve;

                rv.ElementHeight = ElementHeight.GetValueFromBag(bag, cc);
            }
        }

        #region Constants

        public const string UNITY_SCROLL_VIEW = "unity-scroll-view";
        public const string UNITY_SCROLL_VIEW_VERTICAL = "unity-scroll-view__vertical-scroller";
        public const string ROLLING_SCROLL_VIEW = "rolling-scroll-view";
        public const string ROLLING_SCROLL_VIEW_VIEWPORT = "rolling-scroll-view-viewport";
        public const string ROLLING_SCROLL_VIEW_CONTENT = "rolling-scroll-view-content";
        public const int SCROLL_OFFSET_FIX = 2;

        #endregion

        #region Instance Fields

        public IRollingScrollViewController _controller;

        public VisualElement ViewPort;
        public VisualElement ContentContainer;
        public Scroller Scroller;

        public bool Attached;
        public Action OnAttached;

        public bool Censored;

        #endregion

        #region Data Fields

        public int _entriesFittingInViewport;
        public int _entriesNeeded;
        public int _totalItems;

        public float _prevScrollValue;
        public float _lastKnownHeight;

        public List<VisualElement> _pooledElements = new();
        public Dictionary<VisualElement, Dictionary<string, VisualElement>> _entryElements = new();
        public Dictionary<VisualElement, Dictionary<string, TextElement>> _entryLabels = new();

        public int _lastStartIndex = 0;

        #endregion

        #region Scroller Info

        public float _elementHeight = 50;

        public float ElementHeight
        {
            get => _elementHeight;
            set
            {
                _elementHeight = value;
                UpdateScrollerRange();
            }
        }

        public float CurrentHeight => ElementHeight * _totalItems;

        #endregion

        #region Des/Constructors

        public RollingScrollViewVE()
        {
            ID = ROLLING_SCROLL_VIEW;

            this.RegisterCallback<GeometryChangedEvent>(OnGeometryChanged);
            this.RegisterCallback<AttachToPanelEvent>(Setup);
            this.RegisterCallback<WheelEvent>(OnWheel);

            ViewPort = new VisualElement { name = ROLLING_SCROLL_VIEW_VIEWPORT };
            ContentContainer = new VisualElement { name = ROLLING_SCROLL_VIEW_CONTENT };
            Scroller = new Scroller { name = UNITY_SCROLL_VIEW_VERTICAL };
            ViewPort.Add(ContentContainer);
            hierarchy.Add(ViewPort);
            hierarchy.Add(Scroller);
            Scroller.valueChanged += OnScrollerMoved;
        }

        #endregion

        #region Class Functions

        #region Callbacks

        public void OnGeometryChanged(GeometryChangedEvent evt)
        {
            if (ViewPort == null || ViewPort.localBound == default)
                return;

            FillViewport();
        }

        public void Setup(AttachToPanelEvent evt)
        {
            Attached = true;
            OnAttached?.Invoke();
        }

        #endregion

        #region Scrolling Functions

        public void Init(IRollingScrollViewController controller, int totalItems)
        {
            _controller = controller;
            _totalItems = totalItems;
        }

        public void ClearContent()
        {
            _prevScrollValue = 0;
            var diff = ContentContainer.childCount - _pooledElements.Count;
            while (ContentContainer.childCount > diff)
            {
                var element = ContentContainer[diff];
                _pooledElements.Add(element);
                ContentContainer.Remove(element);
            }

            UpdateItems(_totalItems);
        }

        public void UpdateItems(int totalItems)
        {
            _totalItems = totalItems;

            UpdateScrollerRange();
            UpdateContent();
            _controller.PostRebind();
        }

        public void SetTotalItems(int totalItems)
        {
            _totalItems = totalItems;
        }

        public void UpdateScrollerRange()
        {
            Scroller.lowValue = 0;
            Scroller.highValue = _totalItems - _entriesFittingInViewport;
            Scroller.pageSize = 1;
            Scroller.value = 0;
        }

        public void OnScrollerMoved(float f)
        {
            var direction = (int)(_prevScrollValue - f);

            _prevScrollValue = f;

            UpdateContainerPosition();
            UpdateContent();
            if (!(Scroller.value > 0) && !(Scroller.value < Scroller.highValue))
                ReorderElements(direction);
        }

        public void FillViewport()
        {
            if (ViewPort == null || ViewPort.localBound == default)
                return;

            _entriesFittingInViewport =
                (int)Math.Ceiling(ViewPort.localBound.height / ElementHeight);
            var diff = Math.Max(0, ContentContainer.childCount - _pooledElements.Count);
            while (ContentContainer.childCount > diff)
            {
                var element = ContentContainer[diff];
                _pooledElements.Add(element);
                ContentContainer.Remove(element);
            }

            CheckEntriesNeeded();

            UpdateScrollerRange();
            UpdateContent();
            _controller.PostRebind();
            _lastKnownHeight = ViewPort.localBound.height;
        }

        public void CheckEntriesNeeded()
        {
            _entriesNeeded = _entriesFittingInViewport - ContentContainer.childCount + 1;

            for (int i = 0; i < _entriesNeeded; i++)
            {
                MakeItem();
            }
            
            for (int i = ContentContainer.childCount - 1; i >= _controller.SortableData.Count; i--)
            {
#if UNITY_EDITOR
                Log.Info($"{ContentContainer.childCount - 1} < {_controller.SortableData.Count}");
#endif
                if (i > _controller.SortableData.Count)
                {
                    var diff = ContentContainer.childCount - _controller.SortableData.Count;
                    for (int v = 0; v < diff; v++)
                    {
                        var element = ContentContainer[ContentContainer.childCount - 1];
                        _pooledElements.Add(element);
                        ContentContainer.Remove(element);
                    }
                }
            }
            
        }


        public void MakeItem()
        {
            if (_pooledElements.Count > 0)
            {
                var element = _pooledElements[0];
                _pooledElements.RemoveAt(0);

                ContentContainer.Add(element);
                return;
            }

            var item = _controller.EntryPrefab.Instantiate();
            item.style.minHeight = ElementHeight;
            item.style.maxHeight = ElementHeight;
            item.style.height = ElementHeight;
            item.style.flexShrink = 0;

            var entryVEs = new Dictionary<string, VisualElement>();
            var entryLabels = new Dictionary<string, TextElement>();
            _entryElements[item] = entryVEs;
            _entryLabels[item] = entryLabels;

            item.Q<VisualElement>(SelectOnClickVE.KEYBIND_CONTAINER).RegisterCallback<NavigationSubmitEvent>(OnClicked);
            item.Q<Button>(SelectOnClickVE.KEYBIND).RegisterCallback<ClickEvent>(AlternativeClick);

            ContentContainer.Add(item);

            item.Q(null, RollingScrollViewElement.ICON_RELATED).Children().ToList().ForEach(
                ve => entryVEs[ve.name] = ve);

            item.Q(null, RollingScrollViewElement.TEXT_LABEL).Children().OfType<TextElement>().ToList()
                .ForEach(
                    label => entryLabels[label.name] = label);
        }

        public void UpdateContent()
        {
            var entriesFit = Math.Min(ContentContainer.childCount,
                Math.Max(0, _controller.SortableData.Count - (int)Scroller.value));

            for (var index = 0; index < entriesFit; index++)
            {
                var item = ContentContainer[index];

                UpdateElementContent(item, index);
            }

            _controller.PostRebind();
        }

        public void ReorderElements(int indexDelta)
        {
            if (indexDelta == 0 || indexDelta < 0 && _lastStartIndex == 0)
                return;
            
            var startIndex = (int)Scroller.value;

            switch (Mathf.Sign(indexDelta))
            {
                // Scrolling DOWN
                case < 0:
                    var takeCount = Math.Abs(indexDelta);
                    if (startIndex + indexDelta > _controller.SortableData.Count)
                    {
                        takeCount = _controller.SortableData.Count - (takeCount % ContentContainer.childCount);
                        Log.Info($"IN");
                    }
#if UNITY_EDITOR
                    Log.Info($"{startIndex} {startIndex + indexDelta}");
#endif
                    for (var i = 0; i < takeCount; i++)
                    {
                        var topChild = ContentContainer.Children().First();
                        ContentContainer.Remove(topChild);
                        ContentContainer.Add(topChild);
                    }

                    break;
                // Scrolling UP
                case > 0:
#if UNITY_EDITOR
                    Log.Info($"Rebinding bwambwam");
#endif
                    takeCount = indexDelta;
                    if (startIndex + indexDelta > _controller.SortableData.Count)
                    {
                        takeCount = _controller.SortableData.Count - (takeCount % ContentContainer.childCount);
                        Log.Info($"Diff {takeCount} {ContentContainer.childCount} { _controller.SortableData.Count % ContentContainer.childCount}");
                    }
#if UNITY_EDITOR
                    Log.Info($"Rebinding {startIndex} {startIndex + indexDelta}");
#endif
                    for (var i = 0; i < takeCount; i++)
                    {
                        var bottomChild = ContentContainer.Children().Last();
                        ContentContainer.Remove(bottomChild);
                        ContentContainer.Insert(0, bottomChild);
                    }

                    break;
            }

            UpdateContainerPosition();
        }

        public void UpdateContainerPosition()
        {
            var dir = _controller.SortableData.Count - Scroller.value >= ContentContainer.childCount ? -1 : 1;
            var diff = (int)((ContentContainer.childCount + (dir > 0 ? 0 : 1) - _controller.SortableData.Count +
                              Scroller.value) * ElementHeight);
            
            ContentContainer.style.top = Mathf.Clamp((int)((Scroller.highValue - Scroller.value) * ElementHeight) +
                                                     diff, ElementHeight, 10000);
        }

        public void UpdateElementContent(VisualElement element, int index)
        {
            var entryElements = _entryElements[element];
            var entryLabels = _entryLabels[element];

            _controller.RebindAt(index + (int)Scroller.value, element, entryElements, entryLabels, Censored);
        }

        #endregion

        #region Interactions

        public void OnClicked(EventBase e)
        {
            if (e.currentTarget is not VisualElement ve)
                return;

            _controller.Select(ve.parent);
        }

        public void AlternativeClick(EventBase e)
        {
            if (e.currentTarget is not VisualElement ve)
                return;

            _controller.Select(ve.parent.parent);
        }

        #endregion

        #endregion

        #region Navigation

        public VisualElement GetElementForIndex(int i)
        {
            var itemIndex = i + (int)Scroller.value;

            if (_controller.SortableData.Count < itemIndex)
            {
                for (int v = 0; v < _controller.SortableData.Count - itemIndex; v++)
                {
                    i--;
                    itemIndex = i + (int)Scroller.value;
                }
            }
#if UNITY_EDITOR
            Log.Info($"Index {itemIndex} {i} {ContentContainer.childCount}");
#endif
            return ContentContainer[i];
        }

        public void CustomMove(Vector2Int dir, NavigatorVE nav, bool enterFromEnd = false)
        {
            switch (dir.y)
            {
                case < 0:
                    if (Scroller.value < Scroller.highValue)
                    {
                        var targetElement = GetElementForIndex(enterFromEnd ? ContentContainer.childCount - 1 : 0);

                        var focusedElement = ContentContainer[ContentContainer.childCount - 1];

                        OnScrollerMoved(++Scroller.value);
#if UNITY_EDITOR
                        Log.Info($"{targetElement.name} is the {(enterFromEnd ? "last" : "first")} element on the content container!");
#endif
                        void OnGainedFocus(NavigatorVE e)
                        {
#if UNITY_EDITOR
                            Log.Info($"{e.FocusedElement.name} has gained focus, is it the element we expected?");
#endif
                            if (e.FocusedElement != targetElement)
                                focusedElement.Focus();
                            nav.OnElementGainedFocus -= OnGainedFocus;
                        }

                        nav.OnElementGainedFocus += OnGainedFocus;
                        targetElement.Focus();
                    }
                    else
                    {
                        nav.Move(-dir);
                    }

                    break;
                case > 0:
                    if (Scroller.value > 0)
                    {
                        var targetElement = GetElementForIndex(enterFromEnd ? ContentContainer.childCount - 1 : 0);
                        var focusedElement = ContentContainer[0];

                        OnScrollerMoved(--Scroller.value);
#if UNITY_EDITOR
                        Log.Info($"{targetElement.name} is the {(enterFromEnd ? "last" : "first")} element on the content container!");
#endif
                        void OnGainedFocus(NavigatorVE e)
                        {
#if UNITY_EDITOR
                            Log.Info($"{e.FocusedElement.name} has gained focus, is it the element we expected?");
#endif
                            if (e.FocusedElement != targetElement)
                                focusedElement.Focus();
                            nav.OnElementGainedFocus -= OnGainedFocus;
                        }

                        nav.OnElementGainedFocus += OnGainedFocus;
                        targetElement.Focus();
                    }
                    else
                    {
                        nav.Move(-dir);
                    }

                    break;
            }
        }

        public void OnGainedFocus(NavigatorVE nav)
        {
            if (nav == null)
                return;
            VisualElement focusedElement = null;

            nav.OnElementLostFocus += (e) =>
            {
                if (focusedElement == e.FocusedElement)
                    this.scrollDecelerationRate.SetValueWithoutNotify(0);
#if UNITY_EDITOR
                Log.Info("LOST FOCUS " + e.FocusedElement.name);
#endif
            };

            var defaultScroll = scrollDecelerationRate.value;
            scrollDecelerationRate.SetValueWithoutNotify(-1);

            switch (nav.movementType)
            {
                case < 0:
                    Scroller.value = Scroller.highValue;
                    UpdateContainerPosition();
                    UpdateContent();

                    focusedElement = nav.FocusedElement;
                    nav.OnElementGainedFocus += (NavigatorVE e) => CustomMove(new Vector2Int(1, -1), nav);
                    var pos = 0;
                    void ReWait()
                    {
#if UNITY_EDITOR
                        Log.Info($"CURRENT DIR {pos} down");
#endif
                        if (pos >= Scroller.highValue)
                        {
                            GetElementForIndex(0).Focus();

#if UNITY_EDITOR
                            Log.Info($"{GetElementForIndex(0).name} first child!");
#endif
                            scrollDecelerationRate.SetValueWithoutNotify(defaultScroll);
                            return;
                        }

                        if (GetElementForIndex(0).pickingMode == PickingMode.Position && (panel.FindRootParent(nav.FocusedElement) is not NavigationContainer cont || cont.Contains(GetElementForIndex(0))))
                            this.schedule.Execute(() =>
                            {
                                this.scrollDecelerationRate.SetValueWithoutNotify(0);
                                OnScrollerMoved(--Scroller.value);
                                
#if UNITY_EDITOR
                                Log.Info($"{nav.FocusedElement.name} {(nav.FocusedElement.parent as NavigationContainer)?.DisplayName.text}");
                                Log.Info($"{panel.visualTree.name} {ContentContainer.childCount}");
#endif
                                ReWait();
                            }).ExecuteLater(25);

                        pos++;
                        if (pos == 200)
                        {
                            pos = 0;
                        }
                    }

                    ReWait();
                    break;
                case > 0:
                    Scroller.value = Scroller.lowValue;
                    UpdateContainerPosition();
                    UpdateContent();

                    focusedElement = ContentContainer[0];
                    nav.OnElementGainedFocus += (NavigatorVE e) => CustomMove(new Vector2Int(1, 1), nav);

                    pos = 0;

                    void ReWait2()
                    {
#if UNITY_EDITOR
                        Log.Info($"CURRENT DIR {pos} up {nav.movementType}");
#endif
                        if (pos >= Scroller.highValue)
                        {
                            ContentContainer[0].Focus();
#if UNITY_EDITOR
                            Log.Info($"{ContentContainer[0].name} first child!");
#endif
                            scrollDecelerationRate.SetValueWithoutNotify(defaultScroll);
                            return;
                        }

                        if (ContentContainer[0].pickingMode == PickingMode.Position && (panel.FindRootParent(nav.FocusedElement) is not NavigationContainer cont || cont.Contains(ContentContainer[GetElementForIndex(0).childCount - 1])))
                            this.schedule.Execute(() =>
                            {
                                this.scrollDecelerationRate.SetValueWithoutNotify(0);
                                OnScrollerMoved(++Scroller.value);
                                ReWait2();
                            }).StartingIn(25);

                        pos++;
                        if (pos == 200)
                        {
                            pos = 0;
                        }
                    }

                    ReWait2();
                    break;
            }
        }

        #endregion

        public bool IsValidElementToFocus(NavigatorVE nav)
        {
            return nav.allowScrollFocus;
        }

        public void OnWheel(WheelEvent we)
        {
            Scroller.value += Math.Sign(we.delta.y);
            we.StopPropagation();
        }
    }
}
