// Stand-in for the engine's UI (UnityEngine.UIElements): panels, UIDocument, VisualTreeAsset (the tree of a .uxml file of the project, read by UxmlDocument), PanelSettings and style sheets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UIElements
{
    public enum ContextType { Player, Editor }
    public enum PanelScaleMode { ConstantPixelSize, ConstantPhysicalSize, ScaleWithScreenSize }
    public enum PanelScreenMatchMode { MatchWidthOrHeight, Shrink, Expand }

    /// <summary>A tree of elements shown together.</summary>
    public interface IPanel : IDisposable
    {
        VisualElement visualTree { get; }
        ContextType contextType { get; }
        FocusController focusController { get; }
        VisualElement Pick(Vector2 point);
        VisualElement PickAll(Vector2 point, List<VisualElement> picked);
        bool isDirty { get; }
    }

    /// <summary>A runtime panel: a root element that the documents sharing one PanelSettings are added to.</summary>
    public sealed class RuntimePanel : IPanel
    {
        private static readonly List<RuntimePanel> s_Panels = new List<RuntimePanel>();
        private readonly List<VisualElement> _newlyAttached = new List<VisualElement>();

        public RuntimePanel(PanelSettings settings)
        {
            panelSettings = settings;
            focusController = new FocusController(this);
            visualTree = new VisualElement { name = "PanelRoot", pickingMode = PickingMode.Ignore };
            visualTree.SetPanel(this);
            s_Panels.Add(this);
            UIElementsScheduler.EnsureRegistered();
        }

        internal void OnAttached(VisualElement e)
        {
            _newlyAttached.Add(e);
            if (!s_Panels.Contains(this)) s_Panels.Add(this);
        }

        /// <summary>The layout pass of every panel: elements attached since the last one get their first GeometryChangedEvent, as after the engine's first layout.</summary>
        internal static void UpdateAll()
        {
            foreach (var panel in s_Panels.ToArray()) panel.RunLayoutPass();
        }

        internal static void ForgetAll() => s_Panels.Clear();

        private void RunLayoutPass()
        {
            if (_newlyAttached.Count == 0) return;
            var pending = _newlyAttached.ToArray();
            _newlyAttached.Clear();
            var unset = new Rect(float.NaN, float.NaN, float.NaN, float.NaN);
            foreach (var e in pending)
            {
                if (e.panel != this) continue;
                using (var evt = GeometryChangedEvent.GetPooled(unset, e.layout))
                {
                    evt.target = e;
                    e.SendEvent(evt);
                }
            }
        }

        public PanelSettings panelSettings { get; }
        public VisualElement visualTree { get; }
        public ContextType contextType => ContextType.Player;
        public FocusController focusController { get; }
        public bool isDirty => false;

        /// <summary>The topmost pickable, visible element whose world rectangle holds the point.</summary>
        public VisualElement Pick(Vector2 point) => PickAll(point, null);

        public VisualElement PickAll(Vector2 point, List<VisualElement> picked)
        {
            VisualElement top = null;
            foreach (var e in UQuery.Walk(visualTree))
            {
                if (e.pickingMode != PickingMode.Position || !e.visible || e.resolvedStyle.display == DisplayStyle.None) continue;
                if (!e.worldBound.Contains(point)) continue;
                picked?.Insert(0, e);
                top = e;
            }
            return top;
        }

        public void Dispose() { }

        /// <summary>Puts the document roots in sorting order.</summary>
        internal void SortDocuments()
        {
            visualTree.Sort((a, b) => Order(a).CompareTo(Order(b)));
        }

        private static float Order(VisualElement e) => e.userData is UIDocument d ? d.sortingOrder : 0f;
    }

    /// <summary>How panels are shown: kept settings; the panel of the documents using them.</summary>
    public class PanelSettings : ScriptableObject
    {
        private RuntimePanel _panel;

        public ThemeStyleSheet themeStyleSheet { get; set; }
        public RenderTexture targetTexture { get; set; }
        public PanelScaleMode scaleMode { get; set; }
        public float scale { get; set; } = 1f;
        public float referenceDpi { get; set; } = 96f;
        public float fallbackDpi { get; set; } = 96f;
        public Vector2Int referenceResolution { get; set; } = new Vector2Int(1200, 800);
        public PanelScreenMatchMode screenMatchMode { get; set; }
        public float match { get; set; }
        public float sortingOrder { get; set; }
        public int targetDisplay { get; set; }
        public bool clearDepthStencil { get; set; } = true;
        public bool clearColor { get; set; }
        public Color colorClearValue { get; set; }

        /// <summary>Raised when a document using these settings is given another visual tree asset.</summary>
        public event Action<PanelSettings, VisualTreeAsset> visualTreeAssetChanged;

        /// <summary>The panel that the documents using these settings share.</summary>
        public IPanel panel => Panel;
        internal RuntimePanel Panel => _panel ?? (_panel = new RuntimePanel(this));

        internal void RaiseVisualTreeAssetChanged(VisualTreeAsset asset) => visualTreeAssetChanged?.Invoke(this, asset);
    }

    /// <summary>A UXML tree: the elements of a .uxml file, built anew at each clone. One made by CreateInstance is empty.</summary>
    public class VisualTreeAsset : ScriptableObject
    {
        private UxmlDocument _document;

        /// <summary>
        /// The engine's import of a .uxml asset, where a scene or prefab sets a VisualTreeAsset field: the file at
        /// <paramref name="path"/>, absolute or relative to the working folder or a folder above it (e.g. "src/UI/X.uxml").
        /// </summary>
        public static VisualTreeAsset Load(string path)
        {
            var full = UxmlDocument.Find(path) ?? throw new System.IO.FileNotFoundException("No .uxml file at " + path, path);
            return LoadFile(full);
        }

        internal static VisualTreeAsset LoadFile(string fullPath)
        {
            var asset = CreateInstance<VisualTreeAsset>();
            asset.name = System.IO.Path.GetFileNameWithoutExtension(fullPath);
            asset._document = UxmlDocument.Read(fullPath);
            return asset;
        }

        public object userData { get; set; }
        public IEnumerable<StyleSheet> stylesheets => Enumerable.Empty<StyleSheet>();
        public int contentHash { get; set; }

        public TemplateContainer Instantiate() => CloneTree();

        public TemplateContainer Instantiate(string bindingPath)
        {
            var t = CloneTree();
            t.bindingPath = bindingPath;
            return t;
        }

        public TemplateContainer CloneTree()
        {
            var t = new TemplateContainer(name) { templateSource = this, visualTreeAssetSource = this };
            CloneTree(t);
            return t;
        }

        public TemplateContainer CloneTree(string bindingPath) => Instantiate(bindingPath);

        public void CloneTree(VisualElement target) => CloneTree(target, out _, out _);

        public void CloneTree(VisualElement target, out int firstElementIndex, out int elementAddedCount)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            firstElementIndex = target.childCount;
            elementAddedCount = _document?.CloneInto(target, this) ?? 0;
        }
    }

    /// <summary>A style sheet asset; kept on elements, never applied.</summary>
    public class StyleSheet : ScriptableObject
    {
        public int contentHash { get; set; }
    }

    public class ThemeStyleSheet : StyleSheet { }

    /// <summary>Shows a visual tree on a panel. Its root is made when first asked for or when enabled, and leaves the panel when disabled.</summary>
    [DisallowMultipleComponent]
    public class UIDocument : MonoBehaviour
    {
        [SerializeField] private PanelSettings m_PanelSettings;
        [SerializeField] private VisualTreeAsset sourceAsset;
        [SerializeField] private float m_SortingOrder;
        private TemplateContainer _root;
        private RuntimePanel _ownPanel;

        public UIDocument parentUI { get; private set; }

        public PanelSettings panelSettings
        {
            get => m_PanelSettings;
            set
            {
                if (m_PanelSettings == value) return;
                bool attached = _root?.parent != null;
                _root?.RemoveFromHierarchy();
                m_PanelSettings = value;
                if (attached) Attach();
            }
        }

        public VisualTreeAsset visualTreeAsset
        {
            get => sourceAsset;
            set
            {
                sourceAsset = value;
                if (_root != null)
                {
                    _root.Clear();
                    sourceAsset?.CloneTree(_root);
                }
                m_PanelSettings?.RaiseVisualTreeAssetChanged(value);
            }
        }

        public float sortingOrder
        {
            get => m_SortingOrder;
            set
            {
                m_SortingOrder = value;
                CurrentPanel?.SortDocuments();
            }
        }

        public IPanel runtimePanel => _root?.panel;

        /// <summary>The root of this document's tree, in its panel.</summary>
        public VisualElement rootVisualElement
        {
            get
            {
                if (_root == null) Create();
                return _root;
            }
        }

        private RuntimePanel CurrentPanel => m_PanelSettings != null ? m_PanelSettings.Panel : _ownPanel;

        private void Create()
        {
            _root = new TemplateContainer(gameObject != null ? gameObject.name + "-container" : "UIDocument-container")
            {
                userData = this,
                pickingMode = PickingMode.Ignore,
                templateSource = sourceAsset
            };
            _root.style.flexGrow = 1f;
            sourceAsset?.CloneTree(_root);
            Attach();
        }

        private void Attach()
        {
            if (m_PanelSettings == null && _ownPanel == null) _ownPanel = new RuntimePanel(null);
            var panel = CurrentPanel;
            panel.visualTree.Add(_root);
            panel.SortDocuments();
        }

        private void OnEnable()
        {
            if (_root == null) Create();
            else if (_root.parent == null) Attach();
        }

        private void OnDisable()
        {
            _root?.RemoveFromHierarchy();
        }
    }
}
