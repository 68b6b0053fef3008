// Stand-in for the engine's UI (UnityEngine.UIElements): manipulators (Clickable and the bases the game derives from) and pointer capture.
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    public interface IManipulator
    {
        VisualElement target { get; set; }
    }

    /// <summary>Behaviour attached to an element: registers its callbacks when given a target. The two hooks are public here, as most of the game's manipulators override them.</summary>
    public abstract class Manipulator : IManipulator
    {
        private VisualElement _target;

        public abstract void RegisterCallbacksOnTarget();
        public abstract void UnregisterCallbacksFromTarget();

        public VisualElement target
        {
            get => _target;
            set
            {
                if (_target != null) UnregisterCallbacksFromTarget();
                _target = value;
                if (_target != null) RegisterCallbacksOnTarget();
            }
        }
    }

    /// <summary>Which button, modifiers and click count start a manipulation.</summary>
    public struct ManipulatorActivationFilter : IEquatable<ManipulatorActivationFilter>
    {
        public MouseButton button { get; set; }
        public int clickCount { get; set; }

        /// <summary>
        /// There are no modifier keys in this stub's filter, so Shift or Ctrl never block a match,
        /// unlike Unity, whose filter also checks the modifiers.
        /// </summary>
        public bool Matches(IMouseEvent e) => e != null && (clickCount == 0 || e.clickCount >= clickCount) && button == (MouseButton)e.button;
        public bool Matches(IPointerEvent e) => e != null && (clickCount == 0 || e.clickCount >= clickCount) && button == (MouseButton)e.button;

        public bool Equals(ManipulatorActivationFilter other) => button == other.button && clickCount == other.clickCount;
        public override bool Equals(object obj) => obj is ManipulatorActivationFilter f && Equals(f);
        public override int GetHashCode() => (int)button ^ (clickCount << 12);
    }

    /// <summary>A manipulator started by mouse buttons.</summary>
    public abstract class MouseManipulator : Manipulator
    {
        public List<ManipulatorActivationFilter> activators { get; private set; } = new List<ManipulatorActivationFilter>();

        protected bool CanStartManipulation(IMouseEvent e)
        {
            if (activators.Count == 0) return true;
            foreach (var a in activators)
            {
                if (a.Matches(e)) return true;
            }
            return false;
        }

        /// <summary>
        /// Any non-null event ends the manipulation here, unlike Unity, which also requires the
        /// button that started it.
        /// </summary>
        protected bool CanStopManipulation(IMouseEvent e) => e != null;
    }

    /// <summary>A manipulator started by pointer buttons.</summary>
    public abstract class PointerManipulator : MouseManipulator
    {
        protected bool CanStartManipulation(IPointerEvent e)
        {
            if (activators.Count == 0) return true;
            foreach (var a in activators)
            {
                if (a.Matches(e)) return true;
            }
            return false;
        }

        protected bool CanStopManipulation(IPointerEvent e) => e != null;
    }

    /// <summary>Calls its handlers when its element is clicked (a ClickEvent, or a submit on the element).</summary>
    public class Clickable : PointerManipulator
    {
        private readonly long _delay;
        private readonly long _interval;

        /// <summary>
        /// The delay and interval are stored but never used, so holding the button does not repeat
        /// the click, unlike Unity, whose Clickable fires repeatedly while the button is held.
        /// </summary>
        public Clickable(Action handler, long delay, long interval) : this(handler)
        {
            _delay = delay;
            _interval = interval;
        }

        public Clickable(Action<EventBase> handler)
        {
            activators.Add(new ManipulatorActivationFilter { button = MouseButton.LeftMouse });
            if (handler != null) clickedWithEventInfo += handler;
        }

        public Clickable(Action handler)
        {
            activators.Add(new ManipulatorActivationFilter { button = MouseButton.LeftMouse });
            if (handler != null) clicked += handler;
        }

        public event Action<EventBase> clickedWithEventInfo;
        public event Action clicked;

        public Vector2 lastMousePosition { get; private set; }
        protected bool active { get; set; }

        public override void RegisterCallbacksOnTarget()
        {
            target.RegisterCallback<ClickEvent>(OnClick);
            target.RegisterCallback<NavigationSubmitEvent>(OnSubmit);
        }

        public override void UnregisterCallbacksFromTarget()
        {
            target.UnregisterCallback<ClickEvent>(OnClick);
            target.UnregisterCallback<NavigationSubmitEvent>(OnSubmit);
        }

        private void OnClick(ClickEvent evt)
        {
            if (!target.enabledInHierarchy || !CanStartManipulation(evt)) return;
            lastMousePosition = evt.position;
            Invoke(evt);
        }

        private void OnSubmit(NavigationSubmitEvent evt)
        {
            if (!target.enabledInHierarchy) return;
            Invoke(evt);
        }

        protected void Invoke(EventBase evt)
        {
            clicked?.Invoke();
            clickedWithEventInfo?.Invoke(evt);
        }
    }

    /// <summary>AddManipulator and the coordinate helpers of an element.</summary>
    public static class VisualElementExtensions
    {
        public static void AddManipulator(this VisualElement ele, IManipulator manipulator)
        {
            if (manipulator != null) manipulator.target = ele;
        }

        public static void RemoveManipulator(this VisualElement ele, IManipulator manipulator)
        {
            if (manipulator != null && manipulator.target == ele) manipulator.target = null;
        }

        /// <summary>
        /// Only the world-bound offset is applied, so scale and rotation are ignored, unlike Unity,
        /// which applies the element's full transform.
        /// </summary>
        public static Vector2 WorldToLocal(this VisualElement ele, Vector2 p)
        {
            var wb = ele.worldBound;
            return new Vector2(p.x - wb.x, p.y - wb.y);
        }

        public static Vector2 LocalToWorld(this VisualElement ele, Vector2 p)
        {
            var wb = ele.worldBound;
            return new Vector2(p.x + wb.x, p.y + wb.y);
        }

        public static Rect WorldToLocal(this VisualElement ele, Rect r)
        {
            var p = ele.WorldToLocal(r.position);
            return new Rect(p.x, p.y, r.width, r.height);
        }

        public static Rect LocalToWorld(this VisualElement ele, Rect r)
        {
            var p = ele.LocalToWorld(r.position);
            return new Rect(p.x, p.y, r.width, r.height);
        }

        public static Vector2 ChangeCoordinatesTo(this VisualElement src, VisualElement dest, Vector2 point) => dest.WorldToLocal(src.LocalToWorld(point));
        public static Rect ChangeCoordinatesTo(this VisualElement src, VisualElement dest, Rect rect) => dest.WorldToLocal(src.LocalToWorld(rect));

        public static void StretchToParentSize(this VisualElement elem)
        {
            elem.style.position = Position.Absolute;
            elem.style.left = 0f;
            elem.style.top = 0f;
            elem.style.right = 0f;
            elem.style.bottom = 0f;
        }
    }

    /// <summary>Which element holds each pointer.</summary>
    public static class PointerCaptureHelper
    {
        /// <summary>
        /// Captures live in one static map for all panels, so the panel argument of the methods
        /// below is ignored, unlike Unity, which keeps captures per panel.
        /// </summary>
        private static readonly Dictionary<int, IEventHandler> s_Captures = new Dictionary<int, IEventHandler>();

        public static bool HasPointerCapture(this IEventHandler handler, int pointerId) => s_Captures.TryGetValue(pointerId, out var h) && h == handler;

        public static void CapturePointer(this IEventHandler handler, int pointerId)
        {
            s_Captures.TryGetValue(pointerId, out var old);
            if (old == handler) return;
            if (old != null) ReleasePointer(old, pointerId);
            s_Captures[pointerId] = handler;
            using (var e = PointerCaptureEvent.GetPooled(handler, old, pointerId)) handler.SendEvent(e);
        }

        public static void ReleasePointer(this IEventHandler handler, int pointerId)
        {
            if (!handler.HasPointerCapture(pointerId)) return;
            s_Captures.Remove(pointerId);
            using (var e = PointerCaptureOutEvent.GetPooled(handler, null, pointerId)) handler.SendEvent(e);
        }

        internal static void Clear() => s_Captures.Clear();

        public static IEventHandler GetCapturingElement(this IPanel panel, int pointerId) => s_Captures.TryGetValue(pointerId, out var h) ? h : null;
        public static void ReleasePointer(this IPanel panel, int pointerId) => s_Captures.Remove(pointerId);
    }

    /// <summary>Mouse capture, kept on the same pointer as the mouse pointer.</summary>
    public static class MouseCaptureController
    {
        public static bool IsMouseCaptured() => PointerCaptureHelper.GetCapturingElement(null, 0) != null;
        public static bool HasMouseCapture(this IEventHandler handler) => handler.HasPointerCapture(0);
        public static void CaptureMouse(this IEventHandler handler) => handler.CapturePointer(0);
        public static void ReleaseMouse(this IEventHandler handler) => handler.ReleasePointer(0);
    }
}
