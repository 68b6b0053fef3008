// Stand-in for the engine's UI (UnityEngine.UIElements): drawing APIs (MeshGenerationContext, Painter2D, VectorImage) kept inert: nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    public enum LineCap { Butt, Round }
    public enum LineJoin { Miter, Bevel, Round }
    public enum FillRule { NonZero, OddEven, EvenOdd = OddEven }
    public enum ArcDirection { Clockwise, CounterClockwise }

    /// <summary>A vector image asset.</summary>
    public class VectorImage : ScriptableObject
    {
        public float width { get; set; }
        public float height { get; set; }
    }

    /// <summary>One vertex of a UI mesh.</summary>
    public struct Vertex
    {
        public static readonly float nearZ = -1f;
        public Vector3 position;
        public Color32 tint;
        public Vector2 uv;
    }

    /// <summary>The vertices and indices written for one mesh; kept, not drawn.</summary>
    public class MeshWriteData
    {
        private readonly Vertex[] _vertices;
        private readonly ushort[] _indices;
        private int _nextVertex;
        private int _nextIndex;

        internal MeshWriteData(int vertexCount, int indexCount)
        {
            _vertices = new Vertex[vertexCount];
            _indices = new ushort[indexCount];
        }

        public int vertexCount => _vertices.Length;
        public int indexCount => _indices.Length;
        /// <summary>
        /// The UV region is always the full 0..1 square, unlike Unity, which reports the texture's
        /// area and can give a sub-rectangle when the texture is atlased.
        /// </summary>
        public Rect uvRegion => new Rect(0, 0, 1, 1);

        public void SetNextVertex(Vertex vertex) => _vertices[_nextVertex++] = vertex;
        public void SetNextIndex(ushort index) => _indices[_nextIndex++] = index;

        public void SetAllVertices(Vertex[] vertices)
        {
            Array.Copy(vertices, _vertices, Math.Min(vertices.Length, _vertices.Length));
            _nextVertex = _vertices.Length;
        }

        public void SetAllIndices(ushort[] indices)
        {
            Array.Copy(indices, _indices, Math.Min(indices.Length, _indices.Length));
            _nextIndex = _indices.Length;
        }
    }

    /// <summary>What an element's generateVisualContent draws into; inert.</summary>
    public class MeshGenerationContext
    {
        public MeshGenerationContext(VisualElement visualElement)
        {
            this.visualElement = visualElement;
            painter2D = new Painter2D();
        }

        public VisualElement visualElement { get; }
        public Painter2D painter2D { get; }

        public MeshWriteData Allocate(int vertexCount, int indexCount, Texture texture = null) => new MeshWriteData(vertexCount, indexCount);
        public void DrawText(string text, Vector2 pos, float fontSize, Color color, FontAsset font = null) { }
        public void DrawVectorImage(VectorImage vectorImage, Vector2 offset, Angle rotationAngle, Vector2 scale) { }
    }

    /// <summary>A font asset of the text core.</summary>
    public class FontAsset : ScriptableObject { }

    /// <summary>A 2D path painter; records nothing and draws nothing.</summary>
    public class Painter2D : IDisposable
    {
        public float lineWidth { get; set; } = 1f;
        public Color strokeColor { get; set; } = Color.black;
        public Color fillColor { get; set; } = Color.white;
        public LineJoin lineJoin { get; set; }
        public LineCap lineCap { get; set; }
        public float miterLimit { get; set; } = 10f;

        public void BeginPath() { }
        public void ClosePath() { }
        public void MoveTo(Vector2 pos) { }
        public void LineTo(Vector2 pos) { }
        public void ArcTo(Vector2 p1, Vector2 p2, float radius) { }
        public void Arc(Vector2 center, float radius, Angle startAngle, Angle endAngle, ArcDirection direction = ArcDirection.Clockwise) { }
        public void BezierCurveTo(Vector2 p1, Vector2 p2, Vector2 p3) { }
        public void QuadraticCurveTo(Vector2 p1, Vector2 p2) { }
        public void Stroke() { }
        public void Fill(FillRule fillRule = FillRule.NonZero) { }
        public void Clear() { }
        /// <summary>
        /// Nothing is written into the image, and any non-null target returns true, unlike Unity,
        /// which fills the vector image with the painted paths.
        /// </summary>
        public bool SaveToVectorImage(VectorImage vectorImage) => vectorImage != null;
        public void Dispose() { }
    }
}

namespace UnityEngine.UIElements.Experimental
{
    /// <summary>Easing curves for animations.</summary>
    public static class Easing
    {
        public static float Linear(float t) => t;
        public static float InQuad(float t) => t * t;
        public static float OutQuad(float t) => t * (2f - t);
        public static float InOutQuad(float t) => t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
        public static float OutCubic(float t) => 1f - (float)Math.Pow(1f - t, 3);
        public static float InCubic(float t) => t * t * t;
    }

    /// <summary>An animation of a value. Nothing is animated: Start jumps to the end value and calls the completion at once.</summary>
    public sealed class ValueAnimation<T>
    {
        private readonly VisualElement _owner;

        internal ValueAnimation(VisualElement owner, T to, Action<VisualElement, T> valueUpdated)
        {
            _owner = owner;
            this.to = to;
            this.valueUpdated = valueUpdated;
        }

        public int durationMs { get; set; }
        public Func<float, float> easingCurve { get; set; }
        public bool autoRecycle { get; set; } = true;
        public bool isRunning { get; private set; }
        public Action onAnimationCompleted { get; set; }
        public Action<VisualElement, T> valueUpdated { get; set; }
        public T from { get; set; }
        public T to { get; set; }

        public ValueAnimation<T> Ease(Func<float, float> easing) { easingCurve = easing; return this; }
        public bool isCompleted { get; private set; }

        /// <summary>Sets the completion; an animation that has already ended calls it at once.</summary>
        public ValueAnimation<T> OnCompleted(Action callback)
        {
            onAnimationCompleted = callback;
            if (isCompleted) callback?.Invoke();
            return this;
        }
        public ValueAnimation<T> KeepAlive() { autoRecycle = false; return this; }

        public void Start()
        {
            // The animation is never seen as running: the update and the completion both happen
            // inside Start, so durationMs and easingCurve have no effect.
            isRunning = false;
            valueUpdated?.Invoke(_owner, to);
            isCompleted = true;
            onAnimationCompleted?.Invoke();
        }

        public void Stop() => isRunning = false;
        /// <summary>
        /// Recycle does nothing in this stub, unlike Unity, which returns the animation to its
        /// pool.
        /// </summary>
        public void Recycle() { }
    }

    /// <summary>The animations an element can start.</summary>
    public interface ITransitionAnimations
    {
        ValueAnimation<float> Start(float from, float to, int durationMs, Action<VisualElement, float> onValueChanged);
        ValueAnimation<Vector3> Start(Vector3 from, Vector3 to, int durationMs, Action<VisualElement, Vector3> onValueChanged);
        ValueAnimation<Color> Start(Color from, Color to, int durationMs, Action<VisualElement, Color> onValueChanged);
        ValueAnimation<Rect> Layout(Rect to, int durationMs);
        ValueAnimation<Vector3> Scale(float to, int duration);
    }

    internal sealed class TransitionAnimations : ITransitionAnimations
    {
        private readonly VisualElement _owner;

        public TransitionAnimations(VisualElement owner) { _owner = owner; }

        private ValueAnimation<T> Make<T>(T from, T to, int durationMs, Action<VisualElement, T> update)
        {
            var a = new ValueAnimation<T>(_owner, to, update) { from = from, durationMs = durationMs };
            a.Start();
            return a;
        }

        public ValueAnimation<float> Start(float from, float to, int durationMs, Action<VisualElement, float> onValueChanged) => Make(from, to, durationMs, onValueChanged);
        public ValueAnimation<Vector3> Start(Vector3 from, Vector3 to, int durationMs, Action<VisualElement, Vector3> onValueChanged) => Make(from, to, durationMs, onValueChanged);
        public ValueAnimation<Color> Start(Color from, Color to, int durationMs, Action<VisualElement, Color> onValueChanged) => Make(from, to, durationMs, onValueChanged);
        public ValueAnimation<Rect> Layout(Rect to, int durationMs) => Make(_owner.layout, to, durationMs, (e, r) => e.layout = r);
        public ValueAnimation<Vector3> Scale(float to, int duration) => Make(_owner.transform.scale, new Vector3(to, to, to), duration, (e, s) => e.transform.scale = s);
    }
}

namespace UnityEngine.UIElements
{
    /// <summary>Features of an element that are still experimental.</summary>
    public interface IExperimentalFeatures
    {
        Experimental.ITransitionAnimations animation { get; }
    }
}
