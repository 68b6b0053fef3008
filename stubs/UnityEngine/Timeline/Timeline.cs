// Stand-in for Unity's Playables and Timeline (UnityEngine.Playables, UnityEngine.Timeline): a director that keeps its asset, bindings, time and play state and raises its events; Evaluate and the frame loop play no tracks.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1, Delayed = 2 }
    public enum DirectorWrapMode { Hold = 0, Loop = 1, None = 2 }
    public enum DirectorUpdateMode { DSPClock = 0, GameTime = 1, UnscaledGameTime = 2, Manual = 3 }

    /// <summary>A node of a playable graph, as handed to behaviours.</summary>
    public struct Playable : IEquatable<Playable>
    {
        internal object Handle;
        public static Playable Null => default;
        public bool IsValid() => Handle != null;
        /// <summary>
        /// Input counts, times, durations and weights are fixed at zero in this stub; in Unity they
        /// come from the playable's graph.
        /// </summary>
        public int GetInputCount() => 0;
        public int GetOutputCount() => 0;
        public double GetTime() => 0;
        public double GetDuration() => 0;
        public float GetInputWeight(int inputIndex) => 0f;
        public Playable GetInput(int inputIndex) => default;
        public PlayableGraph GetGraph() => default;
        public bool Equals(Playable other) => ReferenceEquals(Handle, other.Handle);
        public override bool Equals(object obj) => obj is Playable p && Equals(p);
        public override int GetHashCode() => Handle?.GetHashCode() ?? 0;
    }

    public struct PlayableGraph
    {
        /// <summary>
        /// Always false here because the stub builds no graph; in Unity a created graph reports
        /// true until it is destroyed.
        /// </summary>
        public bool IsValid() => false;
        public void Destroy() { }
        public Object GetResolver() => null;
    }

    public struct PlayableOutput
    {
    }

    /// <summary>Information about the frame being played.</summary>
    public struct FrameData
    {
        public ulong frameId { get; set; }
        public float deltaTime { get; set; }
        public float weight { get; set; }
        public float effectiveWeight { get; set; }
        public float effectiveSpeed { get; set; }
        public bool seekOccurred { get; set; }
        public bool timeLooped { get; set; }
        public bool timeHeld { get; set; }
        public PlayableOutput output { get; set; }
        public EvaluationType evaluationType { get; set; }

        public enum EvaluationType { Evaluate, Playback }
    }

    public interface IPlayableBehaviour
    {
    }

    /// <summary>Base of the game's playable behaviours; the director calls these while playing.</summary>
    [Serializable]
    public abstract class PlayableBehaviour : IPlayableBehaviour, ICloneable
    {
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void OnGraphStop(Playable playable) { }
        public virtual void OnPlayableCreate(Playable playable) { }
        public virtual void OnPlayableDestroy(Playable playable) { }
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }
        public virtual void PrepareFrame(Playable playable, FrameData info) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
        public virtual void PrepareData(Playable playable, FrameData info) { }
        public object Clone() => MemberwiseClone();
    }

    public struct ScriptPlayable<T> where T : class, IPlayableBehaviour, new()
    {
        private T _behaviour;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => new ScriptPlayable<T> { _behaviour = new T() };
        /// <summary>
        /// The template itself becomes the behaviour, so every playable made from one template
        /// shares the same object; Unity clones the template for each playable.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0) => new ScriptPlayable<T> { _behaviour = template ?? new T() };
        public T GetBehaviour() => _behaviour;
        public static implicit operator Playable(ScriptPlayable<T> playable) => new Playable { Handle = playable._behaviour };
    }

    public struct PlayableBinding
    {
        public string streamName { get; set; }
        public Object sourceObject { get; set; }
        public Type outputTargetType { get; set; }
    }

    public interface IPlayableAsset
    {
        double duration { get; }
        IEnumerable<PlayableBinding> outputs { get; }
        Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    /// <summary>A playable asset; its duration is kept.</summary>
    [Serializable]
    public abstract class PlayableAsset : ScriptableObject, IPlayableAsset
    {
        public virtual double duration => 0;
        public virtual IEnumerable<PlayableBinding> outputs => new PlayableBinding[0];
        public virtual Playable CreatePlayable(PlayableGraph graph, GameObject owner) => Playable.Null;
    }

    public interface INotification
    {
        PropertyName id { get; }
    }

    public struct PropertyName
    {
        private readonly string _name;
        public PropertyName(string name) { _name = name; }
        public static implicit operator PropertyName(string name) => new PropertyName(name);
        public override string ToString() => _name;
    }

    public interface INotificationReceiver
    {
        void OnNotify(Playable origin, INotification notification, object context);
    }

    /// <summary>Plays a timeline: asset, bindings, time and state are kept; Play/Pause/Stop raise played/paused/stopped.</summary>
    public class PlayableDirector : Behaviour
    {
        private readonly Dictionary<Object, Object> _bindings = new Dictionary<Object, Object>();
        private readonly Dictionary<string, Object> _references = new Dictionary<string, Object>();
        private PlayState _state = PlayState.Paused;
        private bool _graphAlive;

        public PlayableAsset playableAsset { get; set; }
        public double time { get; set; }
        public double initialTime { get; set; }
        public double duration => playableAsset != null ? playableAsset.duration : 0;
        public PlayState state => _state;
        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.None;
        public DirectorUpdateMode timeUpdateMode { get; set; } = DirectorUpdateMode.GameTime;
        public bool playOnAwake { get; set; } = true;
        public PlayableGraph playableGraph => default;

        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> paused;
        public event Action<PlayableDirector> stopped;

        public void Play()
        {
            _graphAlive = true;
            _state = PlayState.Playing;
            played?.Invoke(this);
        }

        public void Play(PlayableAsset asset)
        {
            playableAsset = asset;
            Play();
        }

        public void Play(PlayableAsset asset, DirectorWrapMode mode)
        {
            extrapolationMode = mode;
            Play(asset);
        }

        public void Pause()
        {
            _graphAlive = true;
            _state = PlayState.Paused;
            paused?.Invoke(this);
        }

        public void Resume()
        {
            if (!_graphAlive)
            {
                return;
            }
            _state = PlayState.Playing;
            played?.Invoke(this);
        }

        public void Stop()
        {
            bool wasAlive = _graphAlive;
            _graphAlive = false;
            _state = PlayState.Paused;
            time = initialTime;
            if (wasAlive)
            {
                stopped?.Invoke(this);
            }
        }

        /// <summary>
        /// Both bodies are empty, so no track is sampled or applied; in Unity these evaluate the
        /// graph at the director's current time.
        /// </summary>
        public void Evaluate() { }
        public void DeferredEvaluate() { }
        public void RebuildGraph() => _graphAlive = true;
        public void RebindPlayableGraphOutputs() { }

        public void SetGenericBinding(Object key, Object value) => _bindings[key] = value;
        public Object GetGenericBinding(Object key) => key != null && _bindings.TryGetValue(key, out var v) ? v : null;
        public void ClearGenericBinding(Object key) => _bindings.Remove(key);
        public void SetReferenceValue(PropertyName id, Object value) => _references[id.ToString() ?? string.Empty] = value;

        public Object GetReferenceValue(PropertyName id, out bool idValid)
        {
            idValid = _references.TryGetValue(id.ToString() ?? string.Empty, out var v);
            return v;
        }

        public void ClearReferenceValue(PropertyName id) => _references.Remove(id.ToString() ?? string.Empty);

        /// <summary>Advances a playing director by the frame's delta; at the end it holds, loops or stops as its wrap mode says.</summary>
        public void Advance(double deltaTime)
        {
            if (_state != PlayState.Playing)
            {
                return;
            }
            time += deltaTime;
            if (duration > 0 && time >= duration)
            {
                switch (extrapolationMode)
                {
                    case DirectorWrapMode.Loop: time %= duration; break;
                    case DirectorWrapMode.Hold: time = duration; break;
                    default: Stop(); break;
                }
            }
        }

        /// <summary>
        /// Only UnscaledGameTime is told apart, so Manual and DSPClock both advance by the scaled
        /// deltaTime; in Unity a Manual director never advances on its own.
        /// </summary>
        private void Update() => Advance(timeUpdateMode == DirectorUpdateMode.UnscaledGameTime ? Time.unscaledDeltaTime : Time.deltaTime);
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    [Flags]
    public enum ClipCaps { None = 0, Looping = 1, Extrapolation = 2, ClipIn = 4, SpeedMultiplier = 8, Blending = 16, AutoScale = 40, All = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b) { color = new Color(r, g, b); }
        public Color color { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass) { inspectedType = clipClass; }
        public TrackClipTypeAttribute(Type clipClass, bool allowAutoCreate) { inspectedType = clipClass; }
        public readonly Type inspectedType;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TrackBindingTypeAttribute : Attribute
    {
        public TrackBindingTypeAttribute(Type type) { this.type = type; }
        public readonly Type type;
    }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    /// <summary>A clip on a track.</summary>
    [Serializable]
    public class TimelineClip
    {
        public double start { get; set; }
        public double duration { get; set; }
        public double end => start + duration;
        public string displayName { get; set; }
        public Object asset { get; set; }
        public TrackAsset parentTrack { get; internal set; }
    }

    /// <summary>A track of a timeline: clips, child tracks and mute state kept.</summary>
    [Serializable]
    public abstract class TrackAsset : PlayableAsset
    {
        private readonly List<TimelineClip> _clips = new List<TimelineClip>();
        private readonly List<TrackAsset> _children = new List<TrackAsset>();
        public bool muted { get; set; }
        public bool mutedInHierarchy => muted || (parent is TrackAsset p && p.mutedInHierarchy);
        public PlayableAsset parent { get; internal set; }
        public TimelineAsset timelineAsset { get; internal set; }
        public bool isEmpty => _clips.Count == 0;
        public bool hasClips => _clips.Count > 0;
        public override double duration
        {
            get
            {
                double end = 0;
                foreach (var c in _clips) end = Math.Max(end, c.end);
                return end;
            }
        }

        public IEnumerable<TimelineClip> GetClips() => _clips;
        public IEnumerable<TrackAsset> GetChildTracks() => _children;

        public TimelineClip CreateDefaultClip()
        {
            // Unity calls OnCreateClip when a clip is created on a track, but this stub never
            // calls it.
            var c = new TimelineClip { parentTrack = this, duration = 5, start = duration };
            _clips.Add(c);
            return c;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => Playable.Null;
        protected virtual void OnCreateClip(TimelineClip clip) { }
        internal void AddChild(TrackAsset t)
        {
            t.parent = this;
            t.timelineAsset = timelineAsset;
            _children.Add(t);
        }
    }

    /// <summary>A timeline: its tracks kept in order.</summary>
    public class TimelineAsset : PlayableAsset
    {
        private readonly List<TrackAsset> _tracks = new List<TrackAsset>();
        public double fixedDuration { get; set; }
        public DurationMode durationMode { get; set; }
        public override double duration
        {
            get
            {
                if (durationMode == DurationMode.FixedLength) return fixedDuration;
                double d = 0;
                foreach (var t in GetOutputTracks()) d = Math.Max(d, t.duration);
                return d;
            }
        }

        public int rootTrackCount => _tracks.Count;
        public int outputTrackCount
        {
            get
            {
                int n = 0;
                foreach (var _ in GetOutputTracks()) n++;
                return n;
            }
        }

        public IEnumerable<TrackAsset> GetRootTracks() => _tracks;
        public TrackAsset GetRootTrack(int index) => _tracks[index];

        public IEnumerable<TrackAsset> GetOutputTracks()
        {
            var stack = new Stack<TrackAsset>();
            for (int i = _tracks.Count - 1; i >= 0; i--) stack.Push(_tracks[i]);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (!(t is GroupTrack)) yield return t;
                var children = new List<TrackAsset>(t.GetChildTracks());
                for (int i = children.Count - 1; i >= 0; i--) stack.Push(children[i]);
            }
        }

        public TrackAsset GetOutputTrack(int index)
        {
            int i = 0;
            foreach (var t in GetOutputTracks())
            {
                if (i++ == index) return t;
            }
            return null;
        }

        public T CreateTrack<T>(TrackAsset parent, string name) where T : TrackAsset, new()
        {
            // The track is built with new rather than ScriptableObject.CreateInstance, so Awake
            // and OnEnable never run for it; Unity creates tracks as ScriptableObject instances,
            // so those messages do run there.
            var t = new T { name = name, timelineAsset = this };
            if (parent != null) parent.AddChild(t);
            else _tracks.Add(t);
            return t;
        }

        public T CreateTrack<T>(string name) where T : TrackAsset, new() => CreateTrack<T>(null, name);
        public T CreateTrack<T>() where T : TrackAsset, new() => CreateTrack<T>(null, typeof(T).Name);

        /// <summary>
        /// Only root tracks are searched, so a child track added through a parent is not found and
        /// false is returned; Unity's DeleteTrack also removes child tracks.
        /// </summary>
        public bool DeleteTrack(TrackAsset track) => _tracks.Remove(track);

        public enum DurationMode { BasedOnClips, FixedLength }
    }

    public class GroupTrack : TrackAsset
    {
    }

    public class ActivationTrack : TrackAsset
    {
    }

    public class AnimationTrack : TrackAsset
    {
    }

    public class ControlTrack : TrackAsset
    {
    }

    public class AudioTrack : TrackAsset
    {
    }

    public class SignalTrack : TrackAsset
    {
    }

    public class SignalAsset : ScriptableObject
    {
    }
}
