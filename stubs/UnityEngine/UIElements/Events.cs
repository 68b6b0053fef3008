// Stand-in for the engine's UI (UnityEngine.UIElements): the event types, with the data their sender gives them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    public enum MouseButton { LeftMouse = 0, RightMouse = 1, MiddleMouse = 2 }

    /// <summary>The base of every UI event: target, phase and propagation flags.</summary>
    public abstract class EventBase : IDisposable
    {
        private static ulong s_NextId;

        protected EventBase()
        {
            timestamp = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            eventId = ++s_NextId;
        }

        public long timestamp { get; protected set; }
        public ulong eventId { get; }
        public virtual long eventTypeId => -1;
        public bool bubbles { get; protected set; }
        public bool tricklesDown { get; protected set; }
        public IEventHandler target { get; set; }
        public IEventHandler currentTarget { get; internal set; }
        public PropagationPhase propagationPhase { get; internal set; }
        public bool dispatch { get; internal set; }
        public bool processed { get; internal set; }
        public bool isPropagationStopped { get; private set; }
        public bool isImmediatePropagationStopped { get; private set; }
        public bool isDefaultPrevented { get; internal set; }
        public Vector2 originalMousePosition { get; protected set; }

        public void StopPropagation() => isPropagationStopped = true;

        public void StopImmediatePropagation()
        {
            isPropagationStopped = true;
            isImmediatePropagationStopped = true;
        }

        public void PreventDefault() => isDefaultPrevented = true;

        protected virtual void Init()
        {
            target = null;
            currentTarget = null;
            propagationPhase = PropagationPhase.None;
            isPropagationStopped = false;
            isImmediatePropagationStopped = false;
            isDefaultPrevented = false;
            processed = false;
        }

        /// <summary>
        /// Does nothing in this stub. In Unity, disposing an event hands it back to its type's pool
        /// for reuse.
        /// </summary>
        public virtual void Dispose() { }
    }

    /// <summary>The base of one event type; GetPooled hands out a fresh event.</summary>
    public abstract class EventBase<T> : EventBase where T : EventBase<T>, new()
    {
        private static readonly long s_TypeId = EventTypeIds.Next();

        public static long TypeId() => s_TypeId;
        public override long eventTypeId => s_TypeId;

        /// <summary>
        /// Always builds a new instance with new T(). Unity takes one from a per-type pool that
        /// Dispose refills. So here an event kept after its using block still holds its data and is
        /// never handed out again.
        /// </summary>
        public static T GetPooled()
        {
            var e = new T();
            e.Init();
            return e;
        }
    }

    internal static class EventTypeIds
    {
        private static long s_Last;
        public static long Next() => ++s_Last;
    }

    public interface IPanelChangedEvent { }

    /// <summary>Sent to an element when it joins or leaves a panel.</summary>
    public abstract class PanelChangedEventBase<T> : EventBase<T>, IPanelChangedEvent where T : PanelChangedEventBase<T>, new()
    {
        public IPanel originPanel { get; private set; }
        public IPanel destinationPanel { get; private set; }

        public static T GetPooled(IPanel originPanel, IPanel destinationPanel)
        {
            var e = GetPooled();
            e.originPanel = originPanel;
            e.destinationPanel = destinationPanel;
            return e;
        }
    }

    public sealed class AttachToPanelEvent : PanelChangedEventBase<AttachToPanelEvent> { }
    public sealed class DetachFromPanelEvent : PanelChangedEventBase<DetachFromPanelEvent> { }

    /// <summary>Sent when an element's layout rectangle changes.</summary>
    public sealed class GeometryChangedEvent : EventBase<GeometryChangedEvent>
    {
        public Rect oldRect { get; private set; }
        public Rect newRect { get; private set; }
        public int layoutPass { get; private set; }

        public static GeometryChangedEvent GetPooled(Rect oldRect, Rect newRect)
        {
            var e = GetPooled();
            e.oldRect = oldRect;
            e.newRect = newRect;
            return e;
        }
    }

    /// <summary>Sent when an element's custom style properties are resolved.</summary>
    public sealed class CustomStyleResolvedEvent : EventBase<CustomStyleResolvedEvent>
    {
        public ICustomStyle customStyle => (target as VisualElement)?.customStyle;
    }

    public interface IChangeEvent { }

    /// <summary>Sent by a value control when its value changes.</summary>
    public class ChangeEvent<T> : EventBase<ChangeEvent<T>>, IChangeEvent
    {
        public ChangeEvent() { bubbles = true; tricklesDown = true; }
        public T previousValue { get; protected set; }
        public T newValue { get; protected set; }

        public static ChangeEvent<T> GetPooled(T previousValue, T newValue)
        {
            var e = GetPooled();
            e.previousValue = previousValue;
            e.newValue = newValue;
            return e;
        }

        protected override void Init()
        {
            base.Init();
            bubbles = true;
            tricklesDown = true;
        }
    }

    /// <summary>Sent when the text of a text field is edited.</summary>
    public class InputEvent : EventBase<InputEvent>
    {
        public InputEvent() { bubbles = true; tricklesDown = true; }
        public string previousData { get; protected set; }
        public string newData { get; protected set; }

        public static InputEvent GetPooled(string previousData, string newData)
        {
            var e = GetPooled();
            e.previousData = previousData;
            e.newData = newData;
            return e;
        }

        protected override void Init()
        {
            base.Init();
            bubbles = true;
            tricklesDown = true;
        }
    }

    /// <summary>What mouse events carry.</summary>
    public interface IMouseEvent
    {
        Vector2 mousePosition { get; }
        Vector2 localMousePosition { get; }
        Vector2 mouseDelta { get; }
        int clickCount { get; }
        int button { get; }
        int pressedButtons { get; }
    }

    /// <summary>The base of the mouse events.</summary>
    public abstract class MouseEventBase<T> : EventBase<T>, IMouseEvent where T : MouseEventBase<T>, new()
    {
        protected MouseEventBase() { bubbles = true; tricklesDown = true; }
        public Vector2 mousePosition { get; protected set; }
        public Vector2 localMousePosition { get; internal set; }
        public Vector2 mouseDelta { get; protected set; }
        public int clickCount { get; protected set; }
        public int button { get; protected set; }
        /// <summary>
        /// Never set by any GetPooled here, so it always reads 0. Unity fills it with the buttons
        /// held down when the event is made.
        /// </summary>
        public int pressedButtons { get; protected set; }

        /// <summary>A mouse event at a position, as the input module would make it.</summary>
        public static T GetPooled(Vector2 mousePosition, int button = 0, int clickCount = 1, Vector2 delta = default)
        {
            var e = GetPooled();
            e.mousePosition = mousePosition;
            // Starts equal to mousePosition, and nothing in this stub changes it as the event
            // moves along its path. Unity converts it into the local space of each currentTarget
            // during dispatch. So here it stays in panel coordinates, not the element's.
            e.localMousePosition = mousePosition;
            e.originalMousePosition = mousePosition;
            e.button = button;
            e.clickCount = clickCount;
            e.mouseDelta = delta;
            return e;
        }
    }

    public sealed class MouseDownEvent : MouseEventBase<MouseDownEvent> { }
    public sealed class MouseUpEvent : MouseEventBase<MouseUpEvent> { }
    public sealed class MouseMoveEvent : MouseEventBase<MouseMoveEvent> { }
    public sealed class MouseOverEvent : MouseEventBase<MouseOverEvent> { }
    public sealed class MouseOutEvent : MouseEventBase<MouseOutEvent> { }
    public sealed class ContextClickEvent : MouseEventBase<ContextClickEvent> { }
    public sealed class MouseEnterEvent : MouseEventBase<MouseEnterEvent>
    {
        public MouseEnterEvent() { bubbles = false; }
        protected override void Init() { base.Init(); bubbles = false; }
    }

    public sealed class MouseLeaveEvent : MouseEventBase<MouseLeaveEvent>
    {
        public MouseLeaveEvent() { bubbles = false; }
        protected override void Init() { base.Init(); bubbles = false; }
    }

    /// <summary>Sent when the mouse wheel turns over an element.</summary>
    public sealed class WheelEvent : MouseEventBase<WheelEvent>
    {
        public Vector3 delta { get; private set; }

        public static WheelEvent GetPooled(Vector3 delta, Vector2 mousePosition)
        {
            var e = GetPooled(mousePosition);
            e.delta = delta;
            return e;
        }
    }

    /// <summary>What pointer events carry.</summary>
    public interface IPointerEvent
    {
        int pointerId { get; }
        string pointerType { get; }
        bool isPrimary { get; }
        int button { get; }
        int pressedButtons { get; }
        Vector3 position { get; }
        Vector3 localPosition { get; }
        Vector3 deltaPosition { get; }
        float deltaTime { get; }
        int clickCount { get; }
        float pressure { get; }
    }

    /// <summary>The base of the pointer events.</summary>
    public abstract class PointerEventBase<T> : EventBase<T>, IPointerEvent where T : PointerEventBase<T>, new()
    {
        protected PointerEventBase() { bubbles = true; tricklesDown = true; }
        public int pointerId { get; protected set; }
        public string pointerType { get; protected set; } = "mouse";
        public bool isPrimary { get; protected set; } = true;
        public int button { get; protected set; }
        public int pressedButtons { get; protected set; }
        public Vector3 position { get; protected set; }
        public Vector3 localPosition { get; internal set; }
        public Vector3 deltaPosition { get; protected set; }
        public float deltaTime { get; protected set; }
        public int clickCount { get; protected set; }
        public float pressure { get; protected set; }

        /// <summary>A pointer event at a position, as the input module would make it.</summary>
        public static T GetPooled(Vector3 position, int button = 0, int clickCount = 1, int pointerId = 0, Vector3 deltaPosition = default)
        {
            var e = GetPooled();
            e.position = position;
            // Starts equal to position, and nothing in this stub changes it during dispatch. Unity
            // recomputes it relative to each currentTarget, so here it is never in the element's
            // own coordinates.
            e.localPosition = position;
            e.originalMousePosition = position;
            e.button = button;
            e.clickCount = clickCount;
            e.pointerId = pointerId;
            e.deltaPosition = deltaPosition;
            return e;
        }
    }

    public sealed class PointerDownEvent : PointerEventBase<PointerDownEvent> { }
    public sealed class PointerUpEvent : PointerEventBase<PointerUpEvent> { }
    public sealed class PointerMoveEvent : PointerEventBase<PointerMoveEvent> { }
    public sealed class PointerOverEvent : PointerEventBase<PointerOverEvent> { }
    public sealed class PointerOutEvent : PointerEventBase<PointerOutEvent> { }
    public sealed class PointerCancelEvent : PointerEventBase<PointerCancelEvent> { }
    public sealed class PointerStationaryEvent : PointerEventBase<PointerStationaryEvent> { }
    public sealed class ClickEvent : PointerEventBase<ClickEvent> { }

    public sealed class PointerEnterEvent : PointerEventBase<PointerEnterEvent>
    {
        public PointerEnterEvent() { bubbles = false; }
        protected override void Init() { base.Init(); bubbles = false; }
    }

    public sealed class PointerLeaveEvent : PointerEventBase<PointerLeaveEvent>
    {
        public PointerLeaveEvent() { bubbles = false; }
        protected override void Init() { base.Init(); bubbles = false; }
    }

    /// <summary>The base of the capture events.</summary>
    public abstract class PointerCaptureEventBase<T> : EventBase<T> where T : PointerCaptureEventBase<T>, new()
    {
        protected PointerCaptureEventBase() { bubbles = true; tricklesDown = true; }
        public IEventHandler relatedTarget { get; private set; }
        public int pointerId { get; private set; }

        public static T GetPooled(IEventHandler target, IEventHandler relatedTarget, int pointerId)
        {
            var e = GetPooled();
            e.target = target;
            e.relatedTarget = relatedTarget;
            e.pointerId = pointerId;
            return e;
        }
    }

    public sealed class PointerCaptureEvent : PointerCaptureEventBase<PointerCaptureEvent> { }
    public sealed class PointerCaptureOutEvent : PointerCaptureEventBase<PointerCaptureOutEvent> { }
    public sealed class MouseCaptureEvent : PointerCaptureEventBase<MouseCaptureEvent> { }
    public sealed class MouseCaptureOutEvent : PointerCaptureEventBase<MouseCaptureOutEvent> { }

    public interface IFocusEvent
    {
        Focusable relatedTarget { get; }
        FocusChangeDirection direction { get; }
    }

    /// <summary>The base of the focus events.</summary>
    public abstract class FocusEventBase<T> : EventBase<T>, IFocusEvent where T : FocusEventBase<T>, new()
    {
        protected FocusEventBase() { tricklesDown = true; }
        public Focusable relatedTarget { get; private set; }
        public FocusChangeDirection direction { get; private set; }
        protected FocusController focusController { get; private set; }

        /// <summary>
        /// The bIsFocusDelegated argument is ignored. In Unity, it is recorded on the event to mark
        /// a focus that came to the element through delegatesFocus.
        /// </summary>
        public static T GetPooled(IEventHandler target, Focusable relatedTarget, FocusChangeDirection direction, FocusController focusController, bool bIsFocusDelegated = false)
        {
            var e = GetPooled();
            e.target = target;
            e.relatedTarget = relatedTarget;
            e.direction = direction;
            e.focusController = focusController;
            return e;
        }
    }

    public sealed class FocusEvent : FocusEventBase<FocusEvent> { }
    public sealed class BlurEvent : FocusEventBase<BlurEvent> { }

    public sealed class FocusInEvent : FocusEventBase<FocusInEvent>
    {
        public FocusInEvent() { bubbles = true; }
        protected override void Init() { base.Init(); bubbles = true; tricklesDown = true; }
    }

    public sealed class FocusOutEvent : FocusEventBase<FocusOutEvent>
    {
        public FocusOutEvent() { bubbles = true; }
        protected override void Init() { base.Init(); bubbles = true; tricklesDown = true; }
    }

    public interface IKeyboardEvent
    {
        char character { get; }
    }

    /// <summary>The base of the key events.</summary>
    public abstract class KeyboardEventBase<T> : EventBase<T>, IKeyboardEvent where T : KeyboardEventBase<T>, new()
    {
        protected KeyboardEventBase() { bubbles = true; tricklesDown = true; }
        public char character { get; protected set; }

        /// <summary>The key pressed or released (KeyCode.None for a character-only event).</summary>
        public KeyCode keyCode { get; protected set; }

        public static T GetPooled(char c)
        {
            var e = GetPooled();
            e.character = c;
            e.keyCode = KeyCode.None;
            return e;
        }

        public static T GetPooled(char c, KeyCode keyCode)
        {
            var e = GetPooled(c);
            e.keyCode = keyCode;
            return e;
        }
    }

    public sealed class KeyDownEvent : KeyboardEventBase<KeyDownEvent> { }
    public sealed class KeyUpEvent : KeyboardEventBase<KeyUpEvent> { }

    public enum NavigationDeviceType { Unspecified, Keyboard, NonKeyboard }

    public interface INavigationEvent { }

    /// <summary>The base of the navigation (submit, cancel, move) events.</summary>
    public abstract class NavigationEventBase<T> : EventBase<T>, INavigationEvent where T : NavigationEventBase<T>, new()
    {
        protected NavigationEventBase() { bubbles = true; tricklesDown = true; }
        protected override void Init() { base.Init(); bubbles = true; tricklesDown = true; }
    }

    public sealed class NavigationSubmitEvent : NavigationEventBase<NavigationSubmitEvent> { }
    public sealed class NavigationCancelEvent : NavigationEventBase<NavigationCancelEvent> { }

    public sealed class NavigationMoveEvent : NavigationEventBase<NavigationMoveEvent>
    {
        public enum Direction { None, Left, Up, Right, Down, Next, Previous }

        public Direction direction { get; private set; }
        public Vector2 move { get; private set; }

        public static NavigationMoveEvent GetPooled(Vector2 moveVector)
        {
            var e = GetPooled();
            e.move = moveVector;
            e.direction = Math.Abs(moveVector.x) > Math.Abs(moveVector.y)
                ? (moveVector.x > 0 ? Direction.Right : Direction.Left)
                : moveVector.y > 0 ? Direction.Up : moveVector.y < 0 ? Direction.Down : Direction.None;
            return e;
        }

        public static NavigationMoveEvent GetPooled(Direction direction)
        {
            var e = GetPooled();
            e.direction = direction;
            return e;
        }
    }

    /// <summary>The style names one transition event is about.</summary>
    public sealed class StylePropertyNameCollection : IEnumerable<StylePropertyName>
    {
        internal readonly List<StylePropertyName> propertiesList = new List<StylePropertyName>();
        public bool Contains(StylePropertyName stylePropertyName) => propertiesList.Contains(stylePropertyName);
        public List<StylePropertyName>.Enumerator GetEnumerator() => propertiesList.GetEnumerator();
        IEnumerator<StylePropertyName> IEnumerable<StylePropertyName>.GetEnumerator() => propertiesList.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => propertiesList.GetEnumerator();
    }

    /// <summary>The base of the transition events (no transitions run here; they are sent by whoever simulates them).</summary>
    public abstract class TransitionEventBase<T> : EventBase<T> where T : TransitionEventBase<T>, new()
    {
        protected TransitionEventBase() { bubbles = true; tricklesDown = true; }
        public StylePropertyNameCollection stylePropertyNames { get; } = new StylePropertyNameCollection();
        public double elapsedTime { get; protected set; }

        public static T GetPooled(StylePropertyName stylePropertyName, double elapsedTime)
        {
            var e = GetPooled();
            e.stylePropertyNames.propertiesList.Add(stylePropertyName);
            e.elapsedTime = elapsedTime;
            return e;
        }

        public bool AffectsProperty(StylePropertyName stylePropertyName) => stylePropertyNames.Contains(stylePropertyName);
    }

    public sealed class TransitionRunEvent : TransitionEventBase<TransitionRunEvent> { }
    public sealed class TransitionStartEvent : TransitionEventBase<TransitionStartEvent> { }
    public sealed class TransitionEndEvent : TransitionEventBase<TransitionEndEvent> { }
    public sealed class TransitionCancelEvent : TransitionEventBase<TransitionCancelEvent> { }

    /// <summary>Sent to ask an element for its tooltip.</summary>
    public sealed class TooltipEvent : EventBase<TooltipEvent>
    {
        /// <summary>
        /// Neither bubbles nor tricklesDown is set, so Dispatch only calls the target's own
        /// callbacks. Unity's tooltip event both trickles down and bubbles, so its parents see it
        /// too.
        /// </summary>
        public string tooltip { get; set; }
        public Rect rect { get; set; }
    }
}
