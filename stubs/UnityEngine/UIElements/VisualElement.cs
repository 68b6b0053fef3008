// Stand-in for the engine's UI (UnityEngine.UIElements): VisualElement, a real element tree with names, classes, kept style and events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UIElements
{
    public enum PickingMode { Position, Ignore }

    [Flags]
    public enum UsageHints { None = 0, DynamicTransform = 1, GroupTransform = 2, MaskContainer = 4, DynamicColor = 8, DynamicPostProcessing = 16, LargePixelCoverage = 32 }

    public enum LanguageDirection { Inherit, LTR, RTL }

    /// <summary>The position, rotation and scale of an element, kept in its style (translate, rotate, scale).</summary>
    public interface ITransform
    {
        Vector3 position { get; set; }
        Quaternion rotation { get; set; }
        Vector3 scale { get; set; }
        Matrix4x4 matrix { get; }
    }

    /// <summary>An element of the UI tree.</summary>
    public partial class VisualElement : Focusable, ITransform, IExperimentalFeatures
    {
        public static readonly string disabledUssClassName = "unity-disabled";

        private readonly List<VisualElement> _children = new List<VisualElement>();
        private readonly List<string> _classes = new List<string>();
        private readonly InlineStyle _style = new InlineStyle();
        private ResolvedStyle _resolved;
        private VisualElement _parent;
        private IPanel _panel;
        private bool _enabledSelf = true;
        private Rect _layout;
        private string _name = string.Empty;
        private VisualElementScheduler _scheduler;

        public VisualElement()
        {
            pickingMode = PickingMode.Position;
        }

        public string name { get => _name; set => _name = value ?? string.Empty; }
        public object userData { get; set; }
        public string tooltip { get; set; }
        public string viewDataKey { get; set; }
        public PickingMode pickingMode { get; set; }
        public UsageHints usageHints { get; set; }
        public LanguageDirection languageDirection { get; set; }
        public VisualTreeAsset visualTreeAssetSource { get; internal set; }
        public object dataSource { get; set; }

        // ---- hierarchy ----

        /// <summary>The element's own children, whatever its content container is.</summary>
        public Hierarchy hierarchy => new Hierarchy(this);

        public VisualElement parent => _parent;
        public virtual VisualElement contentContainer => this;
        public IPanel panel => _panel;

        public int childCount => contentContainer == this ? _children.Count : contentContainer?.childCount ?? 0;
        public VisualElement this[int key] => contentContainer == this ? _children[key] : contentContainer[key];

        public IEnumerable<VisualElement> Children() => contentContainer == this ? _children.ToList() : contentContainer?.Children() ?? Enumerable.Empty<VisualElement>();
        public VisualElement ElementAt(int index) => this[index];
        public int IndexOf(VisualElement element) => contentContainer == this ? _children.IndexOf(element) : contentContainer?.IndexOf(element) ?? -1;

        public void Add(VisualElement child)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            var target = contentContainer;
            if (target == null) throw new InvalidOperationException("You can't add directly to this VisualElement. Use hierarchy.Add() if you know what you're doing.");
            if (target == this) HierarchyInsert(_children.Count, child);
            else target.Add(child);
        }

        public void Insert(int index, VisualElement element)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            if (contentContainer == this) HierarchyInsert(index, element);
            else contentContainer.Insert(index, element);
        }

        public void Remove(VisualElement element)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            if (contentContainer == this) HierarchyRemove(element);
            else contentContainer.Remove(element);
        }

        public void RemoveAt(int index)
        {
            if (contentContainer == this) HierarchyRemoveAt(index);
            else contentContainer.RemoveAt(index);
        }

        public void Clear()
        {
            if (contentContainer == this) HierarchyClear();
            else contentContainer.Clear();
        }

        public void RemoveFromHierarchy()
        {
            _parent?.HierarchyRemove(this);
        }

        public void Sort(Comparison<VisualElement> comp)
        {
            if (contentContainer == this) _children.Sort(comp);
            else contentContainer.Sort(comp);
        }

        public void BringToFront()
        {
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Add(this);
        }

        public void SendToBack()
        {
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Insert(0, this);
        }

        public void PlaceBehind(VisualElement sibling) => PlaceNextTo(sibling, 0);
        public void PlaceInFront(VisualElement sibling) => PlaceNextTo(sibling, 1);

        private void PlaceNextTo(VisualElement sibling, int offset)
        {
            if (sibling == null) throw new ArgumentNullException(nameof(sibling));
            if (_parent == null || sibling._parent != _parent) throw new ArgumentException("VisualElements are not siblings");
            _parent._children.Remove(this);
            _parent._children.Insert(_parent._children.IndexOf(sibling) + offset, this);
        }

        /// <summary>True when the child is this element or one of its descendants.</summary>
        public bool Contains(VisualElement child)
        {
            for (var e = child; e != null; e = e._parent)
            {
                if (e == this) return true;
            }
            return false;
        }

        public VisualElement FindCommonAncestor(VisualElement other)
        {
            if (other == null) throw new ArgumentNullException(nameof(other));
            for (var a = this; a != null; a = a._parent)
            {
                if (a.Contains(other)) return a;
            }
            return null;
        }

        public T GetFirstAncestorOfType<T>() where T : class
        {
            for (var e = _parent; e != null; e = e._parent)
            {
                if (e is T t) return t;
            }
            return null;
        }

        public T GetFirstOfType<T>() where T : class => this is T t ? t : GetFirstAncestorOfType<T>();

        internal override CallbackEventHandler ParentHandler => _parent;

        internal void HierarchyInsert(int index, VisualElement child)
        {
            if (child == this) throw new ArgumentException("Cannot insert element as its own child");
            if (child.Contains(this)) throw new ArgumentException("Cannot insert an ancestor as a child");
            if (child._parent == this)
            {
                int old = _children.IndexOf(child);
                _children.RemoveAt(old);
                if (old < index) index--;
                _children.Insert(Math.Min(index, _children.Count), child);
                return;
            }
            child.RemoveFromHierarchy();
            _children.Insert(index, child);
            child._parent = this;
            if (_panel != null) child.SetPanel(_panel);
        }

        internal void HierarchyRemove(VisualElement child)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (child._parent != this) throw new ArgumentException("This VisualElement is not my child");
            HierarchyRemoveAt(_children.IndexOf(child));
        }

        internal void HierarchyRemoveAt(int index)
        {
            var child = _children[index];
            _children.RemoveAt(index);
            child._parent = null;
            if (child._panel != null) child.SetPanel(null);
        }

        internal void HierarchyClear()
        {
            while (_children.Count > 0) HierarchyRemoveAt(_children.Count - 1);
        }

        internal List<VisualElement> HierarchyChildren => _children;

        /// <summary>Joins or leaves a panel with the whole subtree, sending the attach and detach events.</summary>
        internal void SetPanel(IPanel newPanel)
        {
            var old = _panel;
            if (old == newPanel) return;
            var subtree = new List<VisualElement>();
            Collect(this, subtree);
            if (old != null)
            {
                (old.focusController)?.OnDetached(this);
                foreach (var e in subtree)
                {
                    using (var evt = DetachFromPanelEvent.GetPooled(old, newPanel))
                    {
                        evt.target = e;
                        e.SendEvent(evt);
                    }
                }
            }
            foreach (var e in subtree) e._panel = newPanel;
            if (newPanel != null)
            {
                foreach (var e in subtree)
                {
                    (newPanel as RuntimePanel)?.OnAttached(e);
                    using (var evt = AttachToPanelEvent.GetPooled(old, newPanel))
                    {
                        evt.target = e;
                        e.SendEvent(evt);
                    }
                }
            }
        }

        private static void Collect(VisualElement e, List<VisualElement> into)
        {
            into.Add(e);
            foreach (var c in e._children) Collect(c, into);
        }

        // ---- classes ----

        public IEnumerable<string> GetClasses() => _classes.ToList();
        public bool ClassListContains(string cls) => _classes.Contains(cls);
        public void ClearClassList() => _classes.Clear();

        public void AddToClassList(string className)
        {
            if (string.IsNullOrEmpty(className) || _classes.Contains(className)) return;
            _classes.Add(className);
        }

        public void RemoveFromClassList(string className) => _classes.Remove(className);

        public void ToggleInClassList(string className)
        {
            if (ClassListContains(className)) RemoveFromClassList(className);
            else AddToClassList(className);
        }

        public void EnableInClassList(string className, bool enable)
        {
            if (enable) AddToClassList(className);
            else RemoveFromClassList(className);
        }

        // ---- style and layout ----

        public IStyle style => _style;
        public IResolvedStyle resolvedStyle => _resolved ?? (_resolved = new ResolvedStyle(this));
        public ICustomStyle customStyle { get; } = NoCustomStyle.Instance;
        public VisualElementStyleSheetSet styleSheets => new VisualElementStyleSheetSet(this);
        internal List<StyleSheet> styleSheetList { get; } = new List<StyleSheet>();

        /// <summary>The element's rectangle in its parent. No layout engine runs: it keeps what was set; setting it sends GeometryChangedEvent.</summary>
        public Rect layout
        {
            get => _layout;
            set
            {
                if (_layout == value) return;
                var old = _layout;
                _layout = value;
                using (var e = GeometryChangedEvent.GetPooled(old, value))
                {
                    e.target = this;
                    SendEvent(e);
                }
            }
        }

        /// <summary>
        /// The content rectangle takes only padding off the layout size, never border widths: with
        /// a layout 100 wide, paddingLeft 10 and paddingRight 5 it starts at x 10 and is 85 wide
        /// whatever the borders are. Unity's content area excludes both borders and padding.
        /// </summary>
        public Rect contentRect => new Rect(resolvedStyle.paddingLeft, resolvedStyle.paddingTop,
            Math.Max(0f, _layout.width - resolvedStyle.paddingLeft - resolvedStyle.paddingRight),
            Math.Max(0f, _layout.height - resolvedStyle.paddingTop - resolvedStyle.paddingBottom));

        /// <summary>
        /// This starts at the origin and spans the full layout size with no border widths taken
        /// off, unlike Unity, whose padding rectangle lies inside the borders.
        /// </summary>
        public Rect paddingRect => new Rect(0f, 0f, _layout.width, _layout.height);
        public Rect localBound => _layout;

        /// <summary>The box around the element and its children, in the element's parent's space.</summary>
        public Rect boundingBox
        {
            get
            {
                var box = _layout;
                foreach (var child in Children())
                {
                    var c = child.boundingBox;
                    box = Rect.MinMaxRect(Math.Min(box.xMin, _layout.x + c.xMin), Math.Min(box.yMin, _layout.y + c.yMin),
                        Math.Max(box.xMax, _layout.x + c.xMax), Math.Max(box.yMax, _layout.y + c.yMax));
                }
                return box;
            }
        }

        /// <summary>
        /// This sums only each element's layout offset and translate up the parent chain, so any
        /// rotate or scale on the element or its ancestors has no effect. Unity's worldBound
        /// applies the full world transform.
        /// </summary>
        public Rect worldBound
        {
            get
            {
                var p = WorldOrigin();
                return new Rect(p.x, p.y, _layout.width, _layout.height);
            }
        }

        private Vector2 WorldOrigin()
        {
            float x = 0f, y = 0f;
            for (var e = this; e != null; e = e._parent)
            {
                x += e._layout.x + e.resolvedStyle.translate.x;
                y += e._layout.y + e.resolvedStyle.translate.y;
            }
            return new Vector2(x, y);
        }

        /// <summary>
        /// This is a pure translation to the summed origin. Unlike Unity's worldTransform, it never
        /// carries rotation or scale from this element or its ancestors.
        /// </summary>
        public Matrix4x4 worldTransform
        {
            get
            {
                var p = WorldOrigin();
                return Matrix4x4.Translate(new Vector3(p.x, p.y, 0f));
            }
        }

        // ---- enabled, visible ----

        public bool enabledSelf => _enabledSelf;

        public bool enabledInHierarchy
        {
            get
            {
                for (var e = this; e != null; e = e._parent)
                {
                    if (!e._enabledSelf) return false;
                }
                return true;
            }
        }

        public void SetEnabled(bool value)
        {
            _enabledSelf = value;
            EnableInClassList(disabledUssClassName, !value);
        }

        public bool visible
        {
            get => resolvedStyle.visibility == Visibility.Visible;
            set => style.visibility = value ? Visibility.Visible : Visibility.Hidden;
        }

        public override bool canGrabFocus => focusable && enabledInHierarchy && visible && resolvedStyle.display != DisplayStyle.None;

        /// <summary>Not Unity's: whether the element is drawn, so that the pointer can reach it (visible, and no display none up its parents).</summary>
        internal bool shownInHierarchy
        {
            get
            {
                for (var e = this; e != null; e = e._parent)
                {
                    if (e.resolvedStyle.display == DisplayStyle.None) return false;
                }
                return visible;
            }
        }
        public override FocusController focusController => _panel?.focusController;

        // ---- transform ----

        public ITransform transform => this;

        Vector3 ITransform.position
        {
            get => resolvedStyle.translate;
            set => style.translate = new Translate(value.x, value.y, value.z);
        }

        Quaternion ITransform.rotation
        {
            get => Quaternion.AngleAxis(resolvedStyle.rotate.angle.ToDegrees(), resolvedStyle.rotate.axis);
            set
            {
                value.ToAngleAxis(out float angle, out Vector3 axis);
                style.rotate = new Rotate(angle, axis);
            }
        }

        Vector3 ITransform.scale
        {
            get => resolvedStyle.scale.value;
            set => style.scale = new Scale(value);
        }

        Matrix4x4 ITransform.matrix => Matrix4x4.TRS(transform.position, transform.rotation, transform.scale);

        // ---- scheduling, drawing, animation ----

        public IVisualElementScheduler schedule => _scheduler ?? (_scheduler = new VisualElementScheduler(this));
        public Action<MeshGenerationContext> generateVisualContent { get; set; }
        public bool isRepaintDirty { get; private set; }
        /// <summary>
        /// In this stub the call only sets isRepaintDirty. Unity instead marks the element so that
        /// its renderer draws it again.
        /// </summary>
        public void MarkDirtyRepaint() => isRepaintDirty = true;

        public IExperimentalFeatures experimental => this;
        Experimental.ITransitionAnimations IExperimentalFeatures.animation => new Experimental.TransitionAnimations(this);

        public override string ToString() => $"{GetType().Name} {name} ({string.Join(" ", _classes)})";

        /// <summary>The children of an element in the real tree, whatever its content container is.</summary>
        public struct Hierarchy
        {
            private readonly VisualElement _owner;

            internal Hierarchy(VisualElement owner) { _owner = owner; }

            public VisualElement parent => _owner._parent;
            public int childCount => _owner._children.Count;
            public VisualElement this[int key] => _owner._children[key];
            public void Add(VisualElement child) => _owner.HierarchyInsert(_owner._children.Count, child);
            public void Insert(int index, VisualElement child) => _owner.HierarchyInsert(index, child);
            public void Remove(VisualElement child) => _owner.HierarchyRemove(child);
            public void RemoveAt(int index) => _owner.HierarchyRemoveAt(index);
            public void Clear() => _owner.HierarchyClear();
            public int IndexOf(VisualElement element) => _owner._children.IndexOf(element);
            public VisualElement ElementAt(int index) => _owner._children[index];
            public IEnumerable<VisualElement> Children() => _owner._children.ToList();
            public void Sort(Comparison<VisualElement> comp) => _owner._children.Sort(comp);
        }
    }

    /// <summary>The style sheets added to an element (kept, not applied).</summary>
    public struct VisualElementStyleSheetSet
    {
        private readonly VisualElement _owner;

        internal VisualElementStyleSheetSet(VisualElement owner) { _owner = owner; }

        public int count => _owner.styleSheetList.Count;
        public StyleSheet this[int index] => _owner.styleSheetList[index];

        public void Add(StyleSheet styleSheet)
        {
            if (styleSheet == null) throw new ArgumentNullException(nameof(styleSheet));
            if (!_owner.styleSheetList.Contains(styleSheet)) _owner.styleSheetList.Add(styleSheet);
        }

        public bool Remove(StyleSheet styleSheet) => _owner.styleSheetList.Remove(styleSheet);
        public bool Contains(StyleSheet styleSheet) => _owner.styleSheetList.Contains(styleSheet);
        public void Clear() => _owner.styleSheetList.Clear();
    }

    /// <summary>No custom style properties are ever resolved: there are no style sheets to read them from.</summary>
    internal sealed class NoCustomStyle : ICustomStyle
    {
        public static readonly NoCustomStyle Instance = new NoCustomStyle();
        public bool TryGetValue(CustomStyleProperty<float> property, out float value) { value = 0f; return false; }
        public bool TryGetValue(CustomStyleProperty<int> property, out int value) { value = 0; return false; }
        public bool TryGetValue(CustomStyleProperty<bool> property, out bool value) { value = false; return false; }
        public bool TryGetValue(CustomStyleProperty<Color> property, out Color value) { value = default; return false; }
        public bool TryGetValue(CustomStyleProperty<Texture2D> property, out Texture2D value) { value = null; return false; }
        public bool TryGetValue(CustomStyleProperty<Sprite> property, out Sprite value) { value = null; return false; }
        public bool TryGetValue(CustomStyleProperty<VectorImage> property, out VectorImage value) { value = null; return false; }
        public bool TryGetValue<T>(CustomStyleProperty<T> property, out T value) where T : Object { value = null; return false; }
        public bool TryGetValue(CustomStyleProperty<string> property, out string value) { value = null; return false; }
    }
}
