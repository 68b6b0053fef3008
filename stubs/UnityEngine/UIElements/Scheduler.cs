// Stand-in for the engine's UI (UnityEngine.UIElements): schedule.Execute items, run by the engine's frame loop through UIElementsScheduler.Tick.
using System;
using System.Collections.Generic;

namespace UnityEngine.UIElements
{
    /// <summary>The time of one run of a scheduled item, in milliseconds.</summary>
    public struct TimerState : IEquatable<TimerState>
    {
        public long start { get; set; }
        public long now { get; set; }
        public long deltaTime => now - start;
        public bool Equals(TimerState other) => start == other.start && now == other.now;
        public override bool Equals(object obj) => obj is TimerState t && Equals(t);
        public override int GetHashCode() => start.GetHashCode() ^ now.GetHashCode();
    }

    public interface IVisualElementScheduledItem
    {
        VisualElement element { get; }
        bool isActive { get; }
        void Resume();
        void Pause();
        void ExecuteLater(long delayMs);
        IVisualElementScheduledItem StartingIn(long delayMs);
        IVisualElementScheduledItem Every(long intervalMs);
        IVisualElementScheduledItem Until(Func<bool> stopCondition);
        IVisualElementScheduledItem ForDuration(long durationMs);
    }

    public interface IVisualElementScheduler
    {
        IVisualElementScheduledItem Execute(Action<TimerState> timerUpdateEvent);
        IVisualElementScheduledItem Execute(Action updateEvent);
    }

    internal sealed class VisualElementScheduler : IVisualElementScheduler
    {
        private readonly VisualElement _owner;

        public VisualElementScheduler(VisualElement owner) { _owner = owner; }

        public IVisualElementScheduledItem Execute(Action<TimerState> timerUpdateEvent) => Start(new ScheduledItem(_owner, timerUpdateEvent));
        public IVisualElementScheduledItem Execute(Action updateEvent) => Start(new ScheduledItem(_owner, _ => updateEvent()));

        private static IVisualElementScheduledItem Start(ScheduledItem item)
        {
            item.Resume();
            return item;
        }
    }

    /// <summary>One scheduled action: runs after its delay, then every interval until stopped; only while its element is in a panel.</summary>
    internal sealed class ScheduledItem : IVisualElementScheduledItem
    {
        private readonly Action<TimerState> _action;
        private Func<bool> _until;
        private long _delayMs;
        private long _intervalMs;
        private long _durationMs = -1;
        private long _startMs;
        private long _lastRunMs;
        private long _firstRunMs = -1;
        private bool _repeats;

        public ScheduledItem(VisualElement element, Action<TimerState> action)
        {
            this.element = element;
            _action = action;
        }

        public VisualElement element { get; }
        public bool isActive { get; private set; }

        public void Resume()
        {
            if (isActive) return;
            isActive = true;
            _startMs = UIElementsScheduler.NowMs;
            _lastRunMs = _startMs;
            _firstRunMs = -1;
            UIElementsScheduler.Add(this);
        }

        public void Pause()
        {
            if (!isActive) return;
            isActive = false;
            UIElementsScheduler.Remove(this);
        }

        public void ExecuteLater(long delayMs)
        {
            Pause();
            _delayMs = delayMs;
            Resume();
        }

        public IVisualElementScheduledItem StartingIn(long delayMs)
        {
            _delayMs = delayMs;
            return this;
        }

        public IVisualElementScheduledItem Every(long intervalMs)
        {
            _intervalMs = intervalMs;
            _repeats = true;
            return this;
        }

        public IVisualElementScheduledItem Until(Func<bool> stopCondition)
        {
            _until = stopCondition;
            return this;
        }

        public IVisualElementScheduledItem ForDuration(long durationMs)
        {
            _durationMs = durationMs;
            _repeats = true;
            return this;
        }

        /// <summary>Runs the action when it is due; a one-shot item stops after its run.</summary>
        internal void Tick(long nowMs)
        {
            if (!isActive || element?.panel == null) return;
            if (_until != null && _until())
            {
                Pause();
                return;
            }
            if (_durationMs >= 0 && _firstRunMs >= 0 && nowMs - _firstRunMs > _durationMs)
            {
                Pause();
                return;
            }
            long due = _firstRunMs < 0 ? _startMs + _delayMs : _lastRunMs + _intervalMs;
            if (nowMs < due) return;
            if (_firstRunMs < 0) _firstRunMs = nowMs;
            var state = new TimerState { start = _lastRunMs, now = nowMs };
            _lastRunMs = nowMs;
            if (!_repeats) Pause();
            _action?.Invoke(state);
        }
    }

    /// <summary>Runs every active scheduled item of every element, then the panels' layout pass. Registered with the engine's frame loop (Engine.Updated), which calls Tick once a frame.</summary>
    public static class UIElementsScheduler
    {
        private static readonly List<ScheduledItem> s_Items = new List<ScheduledItem>();
        private static long s_ManualMs = -1;

        /// <summary>Hooks the scheduler into the engine's frame loop (after Update, as the engine updates its panels) and its reset.</summary>
        static UIElementsScheduler()
        {
            Engine.Updated += Tick;
            Engine.Resetting += Reset;
        }

        /// <summary>Makes sure the frame-loop hook is in place (it is once any item is scheduled).</summary>
        public static void EnsureRegistered() { }

        /// <summary>Milliseconds of the UI clock: the engine's unscaled time.</summary>
        public static long NowMs => s_ManualMs >= 0 ? s_ManualMs : (long)(Time.unscaledTime * 1000.0);

        internal static void Add(ScheduledItem item)
        {
            if (!s_Items.Contains(item)) s_Items.Add(item);
        }

        internal static void Remove(ScheduledItem item) => s_Items.Remove(item);

        /// <summary>The number of items waiting to run.</summary>
        public static int ActiveCount => s_Items.Count;

        /// <summary>Runs the items that are due now, then the panels' layout pass.</summary>
        public static void Tick()
        {
            long now = NowMs;
            foreach (var item in s_Items.ToArray()) item.Tick(now);
            RuntimePanel.UpdateAll();
        }

        /// <summary>Runs the items that are due at the given time of the UI clock (for tests and tools that drive time themselves).</summary>
        public static void Tick(long nowMs)
        {
            s_ManualMs = nowMs;
            try
            {
                Tick();
            }
            finally
            {
                s_ManualMs = -1;
            }
        }

        /// <summary>Forgets every scheduled item (between tests).</summary>
        public static void Reset()
        {
            s_Items.Clear();
            RuntimePanel.ForgetAll();
            PointerCaptureHelper.Clear();
        }
    }
}
