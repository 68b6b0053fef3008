// Stand-in for the engine's UI (UnityEngine.UIElements): callback registration and dispatch (trickle down, at target, bubble up);
// a pointer or mouse event never reaches an element that is not shown (display none up its parents, or not visible).
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    public delegate void EventCallback<in TEventType>(TEventType evt);
    public delegate void EventCallback<in TEventType, in TCallbackArgs>(TEventType evt, TCallbackArgs userArgs);

    public enum TrickleDown { NoTrickleDown, TrickleDown }
    public enum PropagationPhase { None, TrickleDown, AtTarget, DefaultActionAtTarget, BubbleUp, DefaultAction }

    /// <summary>Something events are sent to.</summary>
    public interface IEventHandler
    {
        void SendEvent(EventBase e);
        void HandleEvent(EventBase evt);
        bool HasTrickleDownHandlers();
        bool HasBubbleUpHandlers();
    }

    /// <summary>Keeps the callbacks registered on one element and runs them when an event passes.</summary>
    public abstract class CallbackEventHandler : IEventHandler
    {
        private sealed class Entry
        {
            public Type EventType;
            public Delegate Callback;
            public TrickleDown Phase;
            public Action<EventBase> Invoke;
            public bool Removed;
        }

        private List<Entry> _callbacks;

        public void RegisterCallback<TEventType>(EventCallback<TEventType> callback, TrickleDown useTrickleDown = TrickleDown.NoTrickleDown)
            where TEventType : EventBase<TEventType>, new()
        {
            if (callback == null) throw new ArgumentException("callback parameter is null");
            if (Find(typeof(TEventType), callback, useTrickleDown) != null) return;
            Add(new Entry { EventType = typeof(TEventType), Callback = callback, Phase = useTrickleDown, Invoke = e => callback((TEventType)e) });
        }

        public void RegisterCallback<TEventType, TUserArgsType>(EventCallback<TEventType, TUserArgsType> callback, TUserArgsType userArgs, TrickleDown useTrickleDown = TrickleDown.NoTrickleDown)
            where TEventType : EventBase<TEventType>, new()
        {
            if (callback == null) throw new ArgumentException("callback parameter is null");
            var existing = Find(typeof(TEventType), callback, useTrickleDown);
            if (existing != null) existing.Removed = true;
            _callbacks?.Remove(existing);
            Add(new Entry { EventType = typeof(TEventType), Callback = callback, Phase = useTrickleDown, Invoke = e => callback((TEventType)e, userArgs) });
        }

        public void UnregisterCallback<TEventType>(EventCallback<TEventType> callback, TrickleDown useTrickleDown = TrickleDown.NoTrickleDown)
            where TEventType : EventBase<TEventType>, new()
        {
            Remove(typeof(TEventType), callback, useTrickleDown);
        }

        public void UnregisterCallback<TEventType, TUserArgsType>(EventCallback<TEventType, TUserArgsType> callback, TrickleDown useTrickleDown = TrickleDown.NoTrickleDown)
            where TEventType : EventBase<TEventType>, new()
        {
            Remove(typeof(TEventType), callback, useTrickleDown);
        }

        private void Add(Entry entry)
        {
            if (_callbacks == null) _callbacks = new List<Entry>();
            _callbacks.Add(entry);
        }

        private Entry Find(Type type, Delegate callback, TrickleDown phase)
        {
            if (_callbacks == null) return null;
            foreach (var e in _callbacks)
            {
                if (e.EventType == type && e.Phase == phase && Equals(e.Callback, callback)) return e;
            }
            return null;
        }

        private void Remove(Type type, Delegate callback, TrickleDown phase)
        {
            var entry = Find(type, callback, phase);
            if (entry == null) return;
            entry.Removed = true;
            _callbacks.Remove(entry);
        }

        public bool HasTrickleDownHandlers() => _callbacks != null && _callbacks.Exists(e => e.Phase == TrickleDown.TrickleDown);
        public bool HasBubbleUpHandlers() => _callbacks != null && _callbacks.Exists(e => e.Phase == TrickleDown.NoTrickleDown);

        /// <summary>Runs this handler's callbacks for the event in its current phase.</summary>
        public virtual void HandleEvent(EventBase evt)
        {
            if (evt == null || _callbacks == null) return;
            var type = evt.GetType();
            foreach (var entry in _callbacks.ToArray())
            {
                if (evt.isImmediatePropagationStopped) break;
                if (entry.Removed || !entry.EventType.IsAssignableFrom(type)) continue;
                bool run = evt.propagationPhase == PropagationPhase.AtTarget
                    || (evt.propagationPhase == PropagationPhase.TrickleDown && entry.Phase == TrickleDown.TrickleDown)
                    || (evt.propagationPhase == PropagationPhase.BubbleUp && entry.Phase == TrickleDown.NoTrickleDown);
                if (run) entry.Invoke(evt);
            }
        }

        /// <summary>Dispatches the event at once: down from the root, at this target, then up its parents.</summary>
        public virtual void SendEvent(EventBase e)
        {
            if (e == null) return;
            // Runs the whole dispatch right away, whether or not the element is on a panel. In
            // Unity, an element's SendEvent goes through its panel's dispatcher. So an element
            // with no panel gets nothing, and an event sent while another is being dispatched is
            // queued until that one ends.
            EventDispatch.Dispatch(e, this);
        }

        protected virtual void ExecuteDefaultActionAtTarget(EventBase evt) { }
        protected virtual void ExecuteDefaultAction(EventBase evt) { }

        internal void RunDefaultActionAtTarget(EventBase evt) => ExecuteDefaultActionAtTarget(evt);
        internal void RunDefaultAction(EventBase evt) => ExecuteDefaultAction(evt);
        internal virtual CallbackEventHandler ParentHandler => null;
    }

    /// <summary>The dispatch of one event along the target's parent chain.</summary>
    internal static class EventDispatch
    {
        public static void Dispatch(EventBase e, CallbackEventHandler target)
        {
            if ((e is IPointerEvent || e is IMouseEvent) && target is VisualElement shown && !shown.shownInHierarchy) return;
            if (e.target == null) e.target = target;
            var path = new List<CallbackEventHandler>();
            for (var p = target.ParentHandler; p != null; p = p.ParentHandler) path.Add(p);
            e.dispatch = true;
            try
            {
                if (e.tricklesDown)
                {
                    e.propagationPhase = PropagationPhase.TrickleDown;
                    for (int i = path.Count - 1; i >= 0 && !e.isPropagationStopped; i--)
                    {
                        e.currentTarget = path[i];
                        path[i].HandleEvent(e);
                    }
                }
                if (!e.isPropagationStopped)
                {
                    e.propagationPhase = PropagationPhase.AtTarget;
                    e.currentTarget = target;
                    target.HandleEvent(e);
                }
                if (e.bubbles)
                {
                    e.propagationPhase = PropagationPhase.BubbleUp;
                    for (int i = 0; i < path.Count && !e.isPropagationStopped; i++)
                    {
                        e.currentTarget = path[i];
                        path[i].HandleEvent(e);
                    }
                }
                e.currentTarget = target;
                e.propagationPhase = PropagationPhase.DefaultActionAtTarget;
                if (!e.isDefaultPrevented) target.RunDefaultActionAtTarget(e);
                e.propagationPhase = PropagationPhase.DefaultAction;
                if (!e.isDefaultPrevented) target.RunDefaultAction(e);
            }
            finally
            {
                e.propagationPhase = PropagationPhase.None;
                e.currentTarget = null;
                e.dispatch = false;
                e.processed = true;
            }
        }
    }

    /// <summary>An element that can take the keyboard focus.</summary>
    public abstract class Focusable : CallbackEventHandler
    {
        private bool _focusable;

        public virtual FocusController focusController => null;
        public bool focusable { get => _focusable; set => _focusable = value; }
        public int tabIndex { get; set; }
        /// <summary>
        /// Only stored: neither Focus nor anything else here reads it. In Unity, focusing an
        /// element with delegatesFocus set passes the focus on to a focusable child.
        /// </summary>
        public bool delegatesFocus { get; set; }
        public virtual bool canGrabFocus => _focusable;

        public virtual void Focus()
        {
            var fc = focusController;
            if (fc != null && canGrabFocus) fc.SwitchFocus(this);
        }

        public virtual void Blur()
        {
            var fc = focusController;
            if (fc != null && fc.focusedElement == this) fc.SwitchFocus(null);
        }
    }

    /// <summary>Which element of a panel has the focus; sends the focus events when it moves.</summary>
    public class FocusController
    {
        public FocusController(IPanel panel) { this.panel = panel; }
        public IPanel panel { get; }
        public Focusable focusedElement { get; private set; }

        internal void SwitchFocus(Focusable next)
        {
            var prev = focusedElement;
            if (ReferenceEquals(prev, next)) return;
            if (prev != null)
            {
                using (var e = FocusOutEvent.GetPooled(prev, next, FocusChangeDirection.none, this)) prev.SendEvent(e);
                focusedElement = null;
                using (var e = BlurEvent.GetPooled(prev, next, FocusChangeDirection.none, this)) prev.SendEvent(e);
            }
            if (next != null)
            {
                using (var e = FocusInEvent.GetPooled(next, prev, FocusChangeDirection.none, this)) next.SendEvent(e);
                focusedElement = next;
                using (var e = FocusEvent.GetPooled(next, prev, FocusChangeDirection.none, this)) next.SendEvent(e);
            }
        }

        /// <summary>Drops the focus when its element leaves the panel.</summary>
        internal void OnDetached(VisualElement ve)
        {
            if (focusedElement is VisualElement f && (f == ve || ve.Contains(f))) focusedElement = null;
        }

        public void IgnoreEvent(EventBase evt)
        {
            if (evt != null) evt.isDefaultPrevented = true;
        }
    }

    /// <summary>Direction of a focus change.</summary>
    public class FocusChangeDirection
    {
        public static FocusChangeDirection unspecified { get; } = new FocusChangeDirection();
        public static FocusChangeDirection none { get; } = new FocusChangeDirection();
    }
}
