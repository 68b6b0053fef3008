// Stand-in for the engine's UI (UnityEngine): RectTransform, Canvas, CanvasGroup and RenderMode; plain components that keep their values.
using System;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    [Flags]
    public enum AdditionalCanvasShaderChannels { None = 0, TexCoord1 = 1, TexCoord2 = 2, TexCoord3 = 4, Normal = 8, Tangent = 16 }

    /// <summary>The rectangle of a UI object: anchors, pivot, size and position kept; rect derived from them alone (no parent layout).</summary>
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }

        public static event Action<RectTransform> reapplyDrivenProperties;

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchoredPosition { get; set; }

        public Vector3 anchoredPosition3D
        {
            get => new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z);
            set
            {
                anchoredPosition = new Vector2(value.x, value.y);
                var p = localPosition;
                localPosition = new Vector3(p.x, p.y, value.z);
            }
        }

        /// <summary>The rectangle in local space: sizeDelta around the pivot (anchors are taken as together).</summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        public Vector2 offsetMin
        {
            get => anchoredPosition - Scale(sizeDelta, pivot);
            set
            {
                var offset = value - (anchoredPosition - Scale(sizeDelta, pivot));
                sizeDelta -= offset;
                anchoredPosition += Scale(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                var offset = value - (anchoredPosition + Scale(sizeDelta, Vector2.one - pivot));
                sizeDelta += offset;
                anchoredPosition += Scale(offset, pivot);
            }
        }

        private static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // This stub writes the size straight into sizeDelta, unlike Unity, which subtracts the
            // parent's size times the anchor spread on that axis. The two agree only when
            // anchorMin and anchorMax coincide there.
            var s = sizeDelta;
            if (axis == Axis.Horizontal) s.x = size;
            else s.y = size;
            sizeDelta = s;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool horizontal = edge == Edge.Left || edge == Edge.Right;
            SetSizeWithCurrentAnchors(horizontal ? Axis.Horizontal : Axis.Vertical, size);
            var p = anchoredPosition;
            if (horizontal) p.x = edge == Edge.Left ? inset + size * pivot.x : -inset - size * (1f - pivot.x);
            else p.y = edge == Edge.Bottom ? inset + size * pivot.y : -inset - size * (1f - pivot.y);
            anchoredPosition = p;
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4) return;
            var r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4) return;
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        public void ForceUpdateRectTransforms() { }
    }

    /// <summary>The root of a uGUI tree: render mode, camera and sorting kept.</summary>
    [DisallowMultipleComponent]
    public sealed class Canvas : Behaviour
    {
        public static event Action willRenderCanvases;

        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
        public bool overrideSorting { get; set; }
        public bool overridePixelPerfect { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int targetDisplay { get; set; }
        public float normalizedSortingGridSize { get; set; } = 0.1f;
        public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }
        /// <summary>
        /// This stub returns sortingOrder, unlike Unity, where renderOrder is the order in which
        /// the canvas is emitted for rendering.
        /// </summary>
        public int renderOrder => sortingOrder;
        /// <summary>
        /// This stub returns a fixed 1920 by 1080 rectangle, unlike Unity, which gives the canvas's
        /// actual pixel rectangle.
        /// </summary>
        public Rect pixelRect => new Rect(0, 0, 1920, 1080);

        public bool isRootCanvas
        {
            get
            {
                var p = transform.parent;
                return p == null || p.GetComponentInParent<Canvas>() == null;
            }
        }

        public Canvas rootCanvas
        {
            get
            {
                var root = this;
                for (var p = transform.parent; p != null; p = p.parent)
                {
                    var c = p.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }

        public static void ForceUpdateCanvases() => willRenderCanvases?.Invoke();
    }

    /// <summary>Alpha, interactable and raycast blocking of a UI subtree, kept as set.</summary>
    public sealed class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;

        public float alpha { get => _alpha; set => _alpha = value < 0f ? 0f : value > 1f ? 1f : value; }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => blocksRaycasts;
    }
}
