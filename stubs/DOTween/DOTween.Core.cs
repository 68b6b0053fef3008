// Stand-in for DOTween (DG.Tweening): a small working tween engine stepped by the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Easing curves.</summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce,
        Flash,
        InFlash,
        OutFlash,
        InOutFlash,
        INTERNAL_Zero,
        INTERNAL_Custom,
    }

    /// <summary>How a tween loops.</summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental,
    }

    /// <summary>Which engine update steps a tween.</summary>
    public enum UpdateType
    {
        Normal,
        Late,
        Fixed,
        Manual,
    }

    /// <summary>How rotations reach their end value.</summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd,
    }

    /// <summary>Path interpolation kinds.</summary>
    public enum PathType
    {
        Linear,
        CatmullRom,
        CubicBezier,
    }

    /// <summary>Path orientation modes.</summary>
    public enum PathMode
    {
        Ignore,
        Full3D,
        TopDown2D,
        Sidescroller2D,
    }

    /// <summary>Axes a tween is limited to.</summary>
    [Flags]
    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8,
        W = 16,
    }

    /// <summary>How much DOTween logs.</summary>
    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly,
    }

    /// <summary>What a link to a GameObject does to its tween.</summary>
    public enum LinkBehaviour
    {
        PauseOnDisable,
        PauseOnDisablePlayOnEnable,
        PauseOnDisableRestartOnEnable,
        PlayOnEnable,
        RestartOnEnable,
        KillOnDisable,
        KillOnDestroy,
        CompleteOnDisable,
        CompleteAndKillOnDisable,
        RewindOnDisable,
        RewindAndKillOnDisable,
    }

    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    /// <summary>
    /// A tween or sequence. Time runs over <see cref="Tween.Duration"/> per loop; the frame loop
    /// steps it through its delay, start, updates, loop ends and completion, calling the callbacks
    /// in that order.
    /// </summary>
    public abstract class Tween
    {
        public float timeScale = 1f;
        public bool isBackwards;
        public object id;
        public string stringId;
        public int intId = -999;
        public object target;
        public TweenCallback onPlay;
        public TweenCallback onPause;
        public TweenCallback onRewind;
        public TweenCallback onUpdate;
        public TweenCallback onStepComplete;
        public TweenCallback onComplete;
        public TweenCallback onKill;
        public TweenCallback<int> onWaypointChange;

        internal TweenCallback onStart;
        internal Ease easeType = DOTween.defaultEaseType;
        internal AnimationCurve easeCurve;
        internal EaseFunction customEase;
        internal float easeOvershootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude;
        internal float easePeriod = DOTween.defaultEasePeriod;
        internal int loops = 1;
        internal LoopType loopType = DOTween.defaultLoopType;
        internal float delay;
        internal float elapsedDelay;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal UpdateType updateType = DOTween.defaultUpdateType;
        internal bool isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
        internal bool isRelative;
        internal bool isSpeedBased;
        internal bool isFrom;
        internal bool active = true;
        /// <summary>
        /// Any AutoPlay other than None makes every new tween play, tweeners and sequences alike.
        /// DOTween plays only sequences under AutoPlaySequences and only tweeners under
        /// AutoPlayTweeners.
        /// </summary>
        internal bool isPlaying = DOTween.defaultAutoPlay != AutoPlay.None;
        internal bool isComplete;
        internal bool startupDone;
        internal bool playedOnce;
        internal float duration;
        internal float elapsed;
        internal Sequence sequenceParent;
        internal GameObject link;
        internal LinkBehaviour linkBehaviour;

        /// <summary>Time of all loops; infinite when the tween loops forever.</summary>
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1);

        internal int CompletedLoopsAt(float time)
        {
            if (duration <= 0f)
            {
                return isComplete ? Math.Max(loops, 1) : 0;
            }
            int done = (int)Math.Floor(time / duration + 1e-6);
            return loops < 0 ? done : Math.Min(done, Math.Max(loops, 1));
        }

        /// <summary>Called once before the first step: captures start values.</summary>
        internal virtual void Startup()
        {
        }

        /// <summary>Sets the tweened value for a time inside one loop.</summary>
        internal abstract void ApplyLoopTime(float loopTime, int loopIndex, float previousElapsed);

        internal void DoStartup()
        {
            if (startupDone)
            {
                return;
            }
            startupDone = true;
            if (isSpeedBased && duration > 0f)
            {
                SpeedBasedDuration();
            }
            Startup();
        }

        internal virtual void SpeedBasedDuration()
        {
        }

        internal float EasedTime(float loopTime)
        {
            return EaseManager.Evaluate(this, loopTime, duration);
        }

        internal bool TargetGone()
        {
            if (target is UnityEngine.Object unityTarget && unityTarget == null)
            {
                return true;
            }
            return !ReferenceEquals(link, null) && link == null && linkBehaviour == LinkBehaviour.KillOnDestroy;
        }

        /// <summary>One frame: delay, start-up, then time moves by dt.</summary>
        internal void Step(float dt)
        {
            if (!active || !isPlaying)
            {
                return;
            }
            if (TargetGone())
            {
                TweenManager.Kill(this, false);
                return;
            }
            // Only KillOnDisable and PauseOnDisable act here, plus KillOnDestroy through
            // TargetGone. PauseOnDisable just skips the frame, so the tween runs again once the
            // object is re-enabled. The other link behaviours, such as CompleteOnDisable,
            // RewindOnDisable or RestartOnEnable, do nothing in this stub, unlike DOTween, which
            // applies each of them.
            if (!ReferenceEquals(link, null) && link != null && !link.activeInHierarchy)
            {
                if (linkBehaviour == LinkBehaviour.KillOnDisable)
                {
                    TweenManager.Kill(this, false);
                    return;
                }
                if (linkBehaviour == LinkBehaviour.PauseOnDisable)
                {
                    return;
                }
            }
            dt *= timeScale;
            if (elapsedDelay < delay && !isBackwards)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay)
                {
                    return;
                }
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            if (!startupDone)
            {
                DoStartup();
                if (!active)
                {
                    return;
                }
            }
            if (!playedOnce)
            {
                playedOnce = true;
                onStart?.Invoke();
                onPlay?.Invoke();
            }
            GotoElapsed(elapsed + (isBackwards ? -dt : dt), true);
        }

        /// <summary>Moves to a time over all loops, applying the value and calling the callbacks passed.</summary>
        internal void GotoElapsed(float to, bool callbacks)
        {
            if (!active)
            {
                return;
            }
            if (!startupDone)
            {
                DoStartup();
            }
            float full = FullDuration;
            if (to < 0f)
            {
                to = 0f;
            }
            if (to > full)
            {
                to = full;
            }
            float previous = elapsed;
            bool atEnd = to >= full;
            int previousLoops = duration <= 0f ? (isComplete ? Math.Max(loops, 1) : 0) : CompletedLoopsAt(previous);
            int loopsDone = duration <= 0f ? (atEnd ? Math.Max(loops, 1) : 0) : CompletedLoopsAt(to);
            elapsed = to;
            int loopIndex = atEnd ? Math.Max(Math.Max(loops, 1) - 1, 0) : loopsDone;
            float loopTime = atEnd ? duration : (duration <= 0f ? 0f : to - loopsDone * duration);
            isComplete = atEnd;
            // Exceptions thrown while the value is applied are caught here whatever useSafeMode is
            // set to. DOTween catches them this way only in safe mode.
            try
            {
                ApplyLoopTime(loopTime, loopIndex, previous);
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                // Like DOTween's safe mode: a target that went away ends its tween.
                Debug.LogWarning("DOTween: a tween's target threw and the tween was killed: " + e.Message);
                TweenManager.Kill(this, false);
                return;
            }
            if (!callbacks)
            {
                return;
            }
            onUpdate?.Invoke();
            for (int i = previousLoops; i < loopsDone && active; i++)
            {
                onStepComplete?.Invoke();
            }
            if (!active)
            {
                return;
            }
            if (atEnd && !isBackwards && previous < full || atEnd && duration <= 0f && previousLoops == 0)
            {
                isPlaying = false;
                onComplete?.Invoke();
                if (autoKill && sequenceParent == null)
                {
                    TweenManager.Kill(this, false);
                }
            }
            else if (isBackwards && to <= 0f && previous > 0f)
            {
                isPlaying = false;
                onRewind?.Invoke();
            }
        }

        /// <summary>A rewind to the start, for restarts and sequences that loop.</summary>
        internal void ResetToStart()
        {
            elapsed = 0f;
            elapsedDelay = 0f;
            isComplete = false;
            playedOnce = false;
        }
    }

    /// <summary>A tween of one value.</summary>
    public abstract class Tweener : Tween
    {
        /// <summary>Sets the end value anew and starts from the current value.</summary>
        public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false);

        public Tweener ChangeEndValue(object newEndValue, bool snapStartValue)
        {
            return ChangeEndValue(newEndValue, -1f, snapStartValue);
        }

        /// <summary>Applied when From() is set on a tween that has not started.</summary>
        internal abstract void MakeFrom(bool relative);
    }

    /// <summary>A timeline of tweens, intervals and callbacks, played as one tween.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        private readonly List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        private float lastAppendTime;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        private static float ChildLength(Tween tween)
        {
            return tween.duration * Math.Max(tween.loops, 1);
        }

        private bool CanAdd(Tween tween)
        {
            if (tween == null || !tween.active || tween.sequenceParent != null || startupDone)
            {
                return false;
            }
            TweenManager.Remove(tween);
            tween.sequenceParent = this;
            tween.isPlaying = true;
            return true;
        }

        internal Sequence DoInsert(float atPosition, Tween tween)
        {
            if (!CanAdd(tween))
            {
                return this;
            }
            float start = atPosition + tween.delay;
            tween.delay = 0f;
            tween.elapsedDelay = 0f;
            items.Add(new KeyValuePair<float, Tween>(start, tween));
            duration = Math.Max(duration, start + ChildLength(tween));
            return this;
        }

        internal Sequence DoAppend(Tween tween)
        {
            float at = duration;
            DoInsert(at, tween);
            lastAppendTime = at;
            return this;
        }

        internal Sequence DoJoin(Tween tween)
        {
            return DoInsert(lastAppendTime, tween);
        }

        internal Sequence DoPrepend(Tween tween)
        {
            if (tween == null || tween.sequenceParent != null)
            {
                return this;
            }
            float shift = ChildLength(tween) + tween.delay;
            Shift(shift);
            DoInsert(0f, tween);
            lastAppendTime = 0f;
            return this;
        }

        internal Sequence DoAppendInterval(float interval)
        {
            lastAppendTime = duration;
            duration += interval;
            return this;
        }

        internal Sequence DoPrependInterval(float interval)
        {
            Shift(interval);
            return this;
        }

        internal Sequence DoInsertCallback(float atPosition, TweenCallback callback)
        {
            callbacks.Add(new KeyValuePair<float, TweenCallback>(atPosition, callback));
            duration = Math.Max(duration, atPosition);
            return this;
        }

        internal Sequence DoAppendCallback(TweenCallback callback)
        {
            return DoInsertCallback(duration, callback);
        }

        internal Sequence DoPrependCallback(TweenCallback callback)
        {
            return DoInsertCallback(0f, callback);
        }

        private void Shift(float by)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i] = new KeyValuePair<float, Tween>(items[i].Key + by, items[i].Value);
            }
            for (int i = 0; i < callbacks.Count; i++)
            {
                callbacks[i] = new KeyValuePair<float, TweenCallback>(callbacks[i].Key + by, callbacks[i].Value);
            }
            duration += by;
            lastAppendTime += by;
        }

        internal override void Startup()
        {
            items.Sort((a, b) => a.Key.CompareTo(b.Key));
            foreach (KeyValuePair<float, Tween> item in items)
            {
                item.Value.DoStartup();
            }
        }

        internal override void ApplyLoopTime(float loopTime, int loopIndex, float previousElapsed)
        {
            float position = loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? duration - loopTime : loopTime;
            float eased = easeType == Ease.Linear && easeCurve == null && customEase == null ? position : EasedTime(position);
            float previous = previousPosition;
            previousPosition = eased;
            bool backwards = eased < previous;
            if (backwards)
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    MoveChild(items[i], eased);
                }
            }
            else
            {
                foreach (KeyValuePair<float, TweenCallback> callback in DueCallbacks(previous, eased))
                {
                    MoveChildren(callback.Key);
                    if (!active)
                    {
                        return;
                    }
                    callback.Value?.Invoke();
                    if (!active)
                    {
                        return;
                    }
                }
                MoveChildren(eased);
            }
        }

        private float previousPosition = -1f;

        private List<KeyValuePair<float, TweenCallback>> DueCallbacks(float from, float to)
        {
            List<KeyValuePair<float, TweenCallback>> due = callbacks.FindAll(c => c.Key > from && c.Key <= to);
            due.Sort((a, b) => a.Key.CompareTo(b.Key));
            return due;
        }

        private void MoveChildren(float position)
        {
            for (int i = 0; i < items.Count && active; i++)
            {
                MoveChild(items[i], position);
            }
        }

        private void MoveChild(KeyValuePair<float, Tween> item, float position)
        {
            Tween child = item.Value;
            float local = Math.Max(0f, Math.Min(position - item.Key, ChildLength(child)));
            bool reached = position >= item.Key;
            if (!child.active || (!reached && child.elapsed <= 0f && !child.playedOnce))
            {
                return;
            }
            if (child.playedOnce && Math.Abs(local - child.elapsed) < 1e-7f && !(local >= ChildLength(child) && !child.isComplete))
            {
                return;
            }
            if (!child.playedOnce)
            {
                child.playedOnce = true;
                child.onStart?.Invoke();
                child.onPlay?.Invoke();
            }
            if (local < child.elapsed)
            {
                child.isComplete = false;
            }
            bool wasBackwards = child.isBackwards;
            child.isBackwards = false;
            child.GotoElapsed(local, true);
            child.isBackwards = wasBackwards;
        }

        internal void RewindChildren()
        {
            previousPosition = -1f;
            foreach (KeyValuePair<float, Tween> item in items)
            {
                item.Value.ResetToStart();
            }
        }

        internal void KillChildren()
        {
            foreach (KeyValuePair<float, Tween> item in items)
            {
                item.Value.active = false;
                item.Value.onKill?.Invoke();
            }
        }
    }

    /// <summary>Global settings and calls.</summary>
    public static class DOTween
    {
        public static readonly string Version = "1.2.765";
        public static bool useSafeMode = true;
        public static float timeScale = 1f;
        public static float unscaledTimeScale = 1f;
        public static bool useSmoothDeltaTime;
        public static float maxSmoothUnscaledTime = 0.15f;
        public static bool showUnityEditorReport;
        public static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;
        public static bool drawGizmos = true;
        public static bool debugMode;
        public static DODebugSettings debugSettings = new DODebugSettings();
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static float defaultEasePeriod;
        public static bool defaultAutoKill = true;
        public static AutoPlay defaultAutoPlay = AutoPlay.All;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static UpdateType defaultUpdateType = UpdateType.Normal;
        public static bool defaultTimeScaleIndependent;
        public static bool defaultRecyclable;

        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (recycleAllByDefault.HasValue)
            {
                defaultRecyclable = recycleAllByDefault.Value;
            }
            if (useSafeMode.HasValue)
            {
                DOTween.useSafeMode = useSafeMode.Value;
            }
            if (logBehaviour.HasValue)
            {
                DOTween.logBehaviour = logBehaviour.Value;
            }
            TweenManager.EnsureComponent();
            return new DOTweenInit();
        }

        /// <summary>
        /// Both capacities are ignored and nothing is sized in this stub. In DOTween this call sets
        /// how many tweeners and sequences it makes room for.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
        }

        /// <summary>
        /// This stub only empties the live list and ignores destroy. The tweens taken out keep
        /// their active flag and are never stepped again. DOTween kills every tween and clears its
        /// pools and settings.
        /// </summary>
        public static int Clear(bool destroy = false)
        {
            int count = TweenManager.Active.Count;
            TweenManager.Active.Clear();
            return count;
        }

        /// <summary>
        /// The body is empty because this stub keeps no pool of recycled tweens. DOTween clears its
        /// cached tweens here.
        /// </summary>
        public static void ClearCachedTweens()
        {
        }

        /// <summary>
        /// This stub always returns 0 and checks nothing. DOTween looks through the active tweens,
        /// removes those whose targets are gone and returns how many it removed.
        /// </summary>
        public static int Validate()
        {
            return 0;
        }

        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            TweenManager.Update(UpdateType.Manual, deltaTime, unscaledDeltaTime);
        }

        private static TweenerCore<T, T, TOptions> Make<T, TOptions>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration) where TOptions : struct
        {
            return TweenManager.Register(new TweenerCore<T, T, TOptions>(getter, setter, endValue, duration));
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make<float, FloatOptions>(getter, setter, endValue, duration);
        }

        public static TweenerCore<double, double, NoOptions> To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration)
        {
            return Make<double, NoOptions>(getter, setter, endValue, duration);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make<int, NoOptions>(getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make<Vector2, VectorOptions>(getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make<Vector3, VectorOptions>(getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector4, Vector4, VectorOptions> To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
        {
            return Make<Vector4, VectorOptions>(getter, setter, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make<Color, ColorOptions>(getter, setter, endValue, duration);
        }

        /// <summary>A tween of a value that lives only in the tween, handed to setter each step.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float value = startValue;
            return To(() => value, x =>
            {
                value = x;
                setter(x);
            }, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> Punch(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 direction, float duration, int vibrato = 10, float elasticity = 1f)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = Make<Vector3, VectorOptions>(getter, setter, direction, duration);
            t.eased = false;
            t.adjustEnd = (start, punch) => start + punch;
            t.evaluate = (start, end, time) => start + (end - start) * ValueMath.PunchWave(time, vibrato, elasticity);
            return t;
        }

        public static Sequence Sequence()
        {
            return TweenManager.Register(new Sequence());
        }

        public static Sequence Sequence(object target)
        {
            Sequence sequence = Sequence();
            sequence.target = target;
            return sequence;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.ForMatching(targetOrId, t => TweenManager.Kill(t, complete));
        }

        public static int Kill(object target, object id, bool complete = false)
        {
            return TweenManager.ForMatching(null, t => TweenManager.Kill(t, complete), t => Equals(t.target, target) && TweenManager.IdMatches(t, id));
        }

        public static int KillAll(bool complete = false)
        {
            return TweenManager.ForMatching(null, t => TweenManager.Kill(t, complete), t => true);
        }

        public static int KillAll(bool complete, params object[] idsOrTargetsToExclude)
        {
            return TweenManager.ForMatching(null, t => TweenManager.Kill(t, complete), t => Array.TrueForAll(idsOrTargetsToExclude, x => !TweenManager.Matches(t, x)));
        }

        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            return TweenManager.ForMatching(targetOrId, t => t.Complete(withCallbacks));
        }

        public static int CompleteAll(bool withCallbacks = false)
        {
            return TweenManager.ForMatching(null, t => t.Complete(withCallbacks), t => true);
        }

        public static int Pause(object targetOrId)
        {
            return TweenManager.ForMatching(targetOrId, t => t.Pause());
        }

        public static int PauseAll()
        {
            return TweenManager.ForMatching(null, t => t.Pause(), t => true);
        }

        public static int Play(object targetOrId)
        {
            return TweenManager.ForMatching(targetOrId, t => t.Play());
        }

        public static int PlayAll()
        {
            return TweenManager.ForMatching(null, t => t.Play(), t => true);
        }

        public static int Restart(object targetOrId, bool includeDelay = true, float changeDelayTo = -1f)
        {
            return TweenManager.ForMatching(targetOrId, t => t.Restart(includeDelay, changeDelayTo));
        }

        public static int Rewind(object targetOrId, bool includeDelay = true)
        {
            return TweenManager.ForMatching(targetOrId, t => t.Rewind(includeDelay));
        }

        public static int TogglePause(object targetOrId)
        {
            return TweenManager.ForMatching(targetOrId, t => t.TogglePause());
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            return TweenManager.Active.Exists(t => t.active && TweenManager.Matches(t, targetOrId) && (!alsoCheckIfIsPlaying || t.isPlaying));
        }

        public static int TotalActiveTweens()
        {
            return TweenManager.Active.Count;
        }

        public static int TotalPlayingTweens()
        {
            return TweenManager.Active.FindAll(t => t.isPlaying).Count;
        }

        public static List<Tween> TweensByTarget(object target, bool playingOnly = false)
        {
            List<Tween> found = TweenManager.Active.FindAll(t => Equals(t.target, target) && (!playingOnly || t.isPlaying));
            return found.Count == 0 ? null : found;
        }

        public static List<Tween> TweensById(object id, bool playingOnly = false)
        {
            List<Tween> found = TweenManager.Active.FindAll(t => TweenManager.IdMatches(t, id) && (!playingOnly || t.isPlaying));
            return found.Count == 0 ? null : found;
        }
    }

    /// <summary>Which new tweens play at once.</summary>
    public enum AutoPlay
    {
        None,
        AutoPlaySequences,
        AutoPlayTweeners,
        All,
    }

    /// <summary>What Init hands back to set capacities on.</summary>
    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    internal sealed class DOTweenInit : IDOTweenInit
    {
        /// <summary>
        /// Both capacities are ignored here. The call hands back the same object and changes
        /// nothing, unlike DOTween, where it sets the capacities.
        /// </summary>
        public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            return this;
        }
    }

    /// <summary>Tweens of values that live only in the tween, and eased values.</summary>
    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.To(x => onVirtualUpdate(x), from, to, duration);
        }

        public static Tweener Int(int from, int to, float duration, TweenCallback<int> onVirtualUpdate)
        {
            return DOTween.To(x => onVirtualUpdate((int)Math.Round(x)), from, to, duration);
        }

        public static Tweener Vector3(Vector3 from, Vector3 to, float duration, TweenCallback<Vector3> onVirtualUpdate)
        {
            Vector3 value = from;
            return DOTween.To(() => value, x =>
            {
                value = x;
                onVirtualUpdate(x);
            }, to, duration);
        }

        public static Tweener Color(Color from, Color to, float duration, TweenCallback<Color> onVirtualUpdate)
        {
            Color value = from;
            return DOTween.To(() => value, x =>
            {
                value = x;
                onVirtualUpdate(x);
            }, to, duration);
        }

        public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType)
        {
            return from + (to - from) * EaseManager.Evaluate(easeType, null, null, lifetimePercentage, 1f, DOTween.defaultEaseOvershootOrAmplitude, DOTween.defaultEasePeriod);
        }

        public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType, float overshoot)
        {
            return from + (to - from) * EaseManager.Evaluate(easeType, null, null, lifetimePercentage, 1f, overshoot, DOTween.defaultEasePeriod);
        }

        public static float EasedValue(float from, float to, float lifetimePercentage, AnimationCurve easeCurve)
        {
            return from + (to - from) * EaseManager.Evaluate(Ease.INTERNAL_Custom, easeCurve, null, lifetimePercentage, 1f, 0f, 0f);
        }

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Sequence().AppendInterval(delay).OnStepComplete(callback).SetUpdate(UpdateType.Normal, ignoreTimeScale).SetAutoKill(true);
        }
    }

    /// <summary>Ease functions, written from the standard easing equations.</summary>
    public static class EaseManager
    {
        private const float HalfPi = (float)(Math.PI / 2);
        private const float TwoPi = (float)(Math.PI * 2);

        internal static float Evaluate(Tween t, float time, float duration)
        {
            return Evaluate(t.easeType, t.easeCurve, t.customEase, time, duration, t.easeOvershootOrAmplitude, t.easePeriod);
        }

        public static float Evaluate(Ease easeType, EaseFunction customEase, float time, float duration, float overshootOrAmplitude, float period)
        {
            return Evaluate(easeType, null, customEase, time, duration, overshootOrAmplitude, period);
        }

        internal static float Evaluate(Ease easeType, AnimationCurve curve, EaseFunction customEase, float time, float duration, float s, float period)
        {
            if (duration <= 0f)
            {
                return 1f;
            }
            if (curve != null)
            {
                return curve.Evaluate(time / duration);
            }
            if (customEase != null)
            {
                return customEase(time, duration, s, period);
            }
            float x = Math.Max(0f, Math.Min(1f, time / duration));
            switch (easeType)
            {
                case Ease.Linear:
                    return x;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(x * HalfPi);
                case Ease.OutSine:
                    return (float)Math.Sin(x * HalfPi);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * x) - 1f);
                case Ease.InQuad:
                    return x * x;
                case Ease.Unset:
                case Ease.OutQuad:
                    return 1f - (1f - x) * (1f - x);
                case Ease.InOutQuad:
                    return x < 0.5f ? 2f * x * x : 1f - 2f * (1f - x) * (1f - x);
                case Ease.InCubic:
                    return x * x * x;
                case Ease.OutCubic:
                    return 1f - Pow(1f - x, 3);
                case Ease.InOutCubic:
                    return x < 0.5f ? 4f * x * x * x : 1f - Pow(-2f * x + 2f, 3) / 2f;
                case Ease.InQuart:
                    return Pow(x, 4);
                case Ease.OutQuart:
                    return 1f - Pow(1f - x, 4);
                case Ease.InOutQuart:
                    return x < 0.5f ? 8f * Pow(x, 4) : 1f - Pow(-2f * x + 2f, 4) / 2f;
                case Ease.InQuint:
                    return Pow(x, 5);
                case Ease.OutQuint:
                    return 1f - Pow(1f - x, 5);
                case Ease.InOutQuint:
                    return x < 0.5f ? 16f * Pow(x, 5) : 1f - Pow(-2f * x + 2f, 5) / 2f;
                case Ease.InExpo:
                    return x <= 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1));
                case Ease.OutExpo:
                    return x >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * x);
                case Ease.InOutExpo:
                    if (x <= 0f || x >= 1f)
                    {
                        return x;
                    }
                    return x < 0.5f ? (float)Math.Pow(2, 20 * x - 10) / 2f : (2f - (float)Math.Pow(2, -20 * x + 10)) / 2f;
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1f - x * x);
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1f - (x - 1f) * (x - 1f));
                case Ease.InOutCirc:
                    return x < 0.5f
                        ? (1f - (float)Math.Sqrt(1f - 4f * x * x)) / 2f
                        : ((float)Math.Sqrt(1f - Pow(-2f * x + 2f, 2)) + 1f) / 2f;
                case Ease.InElastic:
                    return Elastic(x, s, period, duration, 0);
                case Ease.OutElastic:
                    return Elastic(x, s, period, duration, 1);
                case Ease.InOutElastic:
                    return Elastic(x, s, period, duration, 2);
                case Ease.InBack:
                    return x * x * ((s + 1f) * x - s);
                case Ease.OutBack:
                    return 1f + (x - 1f) * (x - 1f) * ((s + 1f) * (x - 1f) + s);
                case Ease.InOutBack:
                {
                    float s2 = s * 1.525f;
                    return x < 0.5f
                        ? Pow(2f * x, 2) * ((s2 + 1f) * 2f * x - s2) / 2f
                        : (Pow(2f * x - 2f, 2) * ((s2 + 1f) * (2f * x - 2f) + s2) + 2f) / 2f;
                }
                case Ease.InBounce:
                    return 1f - BounceOut(1f - x);
                case Ease.OutBounce:
                    return BounceOut(x);
                case Ease.InOutBounce:
                    return x < 0.5f ? (1f - BounceOut(1f - 2f * x)) / 2f : (1f + BounceOut(2f * x - 1f)) / 2f;
                case Ease.Flash:
                case Ease.InFlash:
                case Ease.OutFlash:
                case Ease.InOutFlash:
                    // Only the overshoot reaches Flash, and it counts the flashes. The period is
                    // never passed, so it has no effect on Flash eases here, unlike DOTween, which
                    // uses it to shape each flash.
                    return Flash(x, s, easeType);
                case Ease.INTERNAL_Zero:
                    return 1f;
                default:
                    return 1f - (1f - x) * (1f - x);
            }
        }

        private static float Pow(float x, int n)
        {
            float r = 1f;
            for (int i = 0; i < n; i++)
            {
                r *= x;
            }
            return r;
        }

        private static float BounceOut(float x)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (x < 1f / d)
            {
                return n * x * x;
            }
            if (x < 2f / d)
            {
                x -= 1.5f / d;
                return n * x * x + 0.75f;
            }
            if (x < 2.5f / d)
            {
                x -= 2.25f / d;
                return n * x * x + 0.9375f;
            }
            x -= 2.625f / d;
            return n * x * x + 0.984375f;
        }

        /// <summary>Elastic in (0), out (1) or in-out (2); amplitude below 1 counts as 1.</summary>
        private static float Elastic(float x, float amplitude, float period, float duration, int kind)
        {
            if (x <= 0f || x >= 1f)
            {
                return x;
            }
            float p = period > 0f ? period / Math.Max(duration, 1e-5f) : (kind == 2 ? 0.45f : 0.3f);
            float a = Math.Max(amplitude, 1f);
            float shift = p / TwoPi * (float)Math.Asin(1f / a);
            switch (kind)
            {
                case 0:
                {
                    float y = x - 1f;
                    return -(a * (float)Math.Pow(2, 10 * y) * (float)Math.Sin((y - shift) * TwoPi / p));
                }
                case 1:
                    return a * (float)Math.Pow(2, -10 * x) * (float)Math.Sin((x - shift) * TwoPi / p) + 1f;
                default:
                {
                    float y = 2f * x - 1f;
                    if (y < 0f)
                    {
                        return -0.5f * a * (float)Math.Pow(2, 10 * y) * (float)Math.Sin((y - shift) * TwoPi / p);
                    }
                    return 0.5f * a * (float)Math.Pow(2, -10 * y) * (float)Math.Sin((y - shift) * TwoPi / p) + 1f;
                }
            }
        }

        /// <summary>
        /// Flash eases: the value swings back and forth <paramref name="flashes"/> times around a
        /// linear (or eased) path and lands on the end.
        /// </summary>
        private static float Flash(float x, float flashes, Ease kind)
        {
            int count = Math.Max(1, (int)Math.Round(flashes));
            float baseValue = kind == Ease.InFlash ? x * x : kind == Ease.OutFlash ? 1f - (1f - x) * (1f - x) : kind == Ease.InOutFlash ? (x < 0.5f ? 2f * x * x : 1f - 2f * (1f - x) * (1f - x)) : x;
            float wave = (float)Math.Abs(Math.Sin(x * count * Math.PI));
            return x >= 1f ? 1f : baseValue * wave + (1f - wave) * (count % 2 == 0 ? 0f : baseValue);
        }
    }

    /// <summary>Arithmetic on the value types tweens run in.</summary>
    internal static class ValueMath
    {
        public static T Lerp<T>(T a, T b, float t)
        {
            switch (a)
            {
                case float fa:
                    return (T)(object)(fa + ((float)(object)b - fa) * t);
                case double da:
                    return (T)(object)(da + ((double)(object)b - da) * t);
                case int ia:
                    return (T)(object)(int)Math.Round(ia + ((int)(object)b - ia) * (double)t);
                case Vector2 v2:
                    return (T)(object)Vector2.LerpUnclamped(v2, (Vector2)(object)b, t);
                case Vector3 v3:
                    return (T)(object)Vector3.LerpUnclamped(v3, (Vector3)(object)b, t);
                case Vector4 v4:
                    return (T)(object)Vector4.LerpUnclamped(v4, (Vector4)(object)b, t);
                case Color c:
                    return (T)(object)Color.LerpUnclamped(c, (Color)(object)b, t);
                case Quaternion q:
                    return (T)(object)Quaternion.SlerpUnclamped(q, (Quaternion)(object)b, t);
                default:
                    return t >= 1f ? b : a;
            }
        }

        public static T Add<T>(T a, T b)
        {
            switch (a)
            {
                case float fa:
                    return (T)(object)(fa + (float)(object)b);
                case double da:
                    return (T)(object)(da + (double)(object)b);
                case int ia:
                    return (T)(object)(ia + (int)(object)b);
                case Vector2 v2:
                    return (T)(object)(v2 + (Vector2)(object)b);
                case Vector3 v3:
                    return (T)(object)(v3 + (Vector3)(object)b);
                case Vector4 v4:
                    return (T)(object)(v4 + (Vector4)(object)b);
                case Color c:
                    return (T)(object)(c + (Color)(object)b);
                case Quaternion q:
                    return (T)(object)(q * (Quaternion)(object)b);
                default:
                    return b;
            }
        }

        public static T Subtract<T>(T a, T b)
        {
            switch (a)
            {
                case float fa:
                    return (T)(object)(fa - (float)(object)b);
                case double da:
                    return (T)(object)(da - (double)(object)b);
                case int ia:
                    return (T)(object)(ia - (int)(object)b);
                case Vector2 v2:
                    return (T)(object)(v2 - (Vector2)(object)b);
                case Vector3 v3:
                    return (T)(object)(v3 - (Vector3)(object)b);
                case Vector4 v4:
                    return (T)(object)(v4 - (Vector4)(object)b);
                case Color c:
                    return (T)(object)(c - (Color)(object)b);
                case Quaternion q:
                    return (T)(object)(Quaternion.Inverse((Quaternion)(object)b) * q);
                default:
                    return a;
            }
        }

        public static float Distance<T>(T a, T b)
        {
            switch (a)
            {
                case float fa:
                    return Math.Abs((float)(object)b - fa);
                case double da:
                    return (float)Math.Abs((double)(object)b - da);
                case int ia:
                    return Math.Abs((int)(object)b - ia);
                case Vector2 v2:
                    return ((Vector3)((Vector2)(object)b - v2)).magnitude;
                case Vector3 v3:
                    return ((Vector3)(object)b - v3).magnitude;
                default:
                    return 1f;
            }
        }

        /// <summary>
        /// A punch's offset over normalised time: it swings <paramref name="vibrato"/> times,
        /// dying out to rest at the end; elasticity 0 keeps the swings on one side.
        /// </summary>
        public static float PunchWave(float t, int vibrato, float elasticity)
        {
            if (t <= 0f || t >= 1f)
            {
                return 0f;
            }
            float wave = (float)Math.Sin(t * Math.PI * Math.Max(1, vibrato));
            if (wave < 0f)
            {
                wave *= Math.Max(0f, Math.Min(1f, elasticity));
            }
            return wave * (1f - t);
        }
    }

    /// <summary>The live tweens and the frame loop's stepping of them.</summary>
    internal static class TweenManager
    {
        internal static readonly List<Tween> Active = new List<Tween>();
        private static DOTweenComponent component;

        static TweenManager()
        {
            // A reset engine forgets its objects; the tweens on them go too, without callbacks.
            Engine.Resetting += () =>
            {
                foreach (Tween tween in Active)
                {
                    tween.active = false;
                    tween.isPlaying = false;
                }
                Active.Clear();
                component = null;
            };
        }

        internal static void EnsureComponent()
        {
            if (component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            EnsureComponent();
            Active.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            Active.Remove(tween);
        }

        internal static void Update(UpdateType updateType, float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in Active.ToArray())
            {
                if (tween.active && tween.updateType == updateType && tween.sequenceParent == null)
                {
                    tween.Step(tween.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
                }
            }
            Active.RemoveAll(t => !t.active);
        }

        internal static bool IdMatches(Tween tween, object id)
        {
            if (id == null)
            {
                return false;
            }
            if (id is string s)
            {
                return tween.stringId == s || Equals(tween.id, s);
            }
            if (id is int i && tween.intId == i)
            {
                return true;
            }
            return Equals(tween.id, id);
        }

        internal static bool Matches(Tween tween, object targetOrId)
        {
            return targetOrId != null && (Equals(tween.target, targetOrId) || IdMatches(tween, targetOrId));
        }

        internal static int ForMatching(object targetOrId, Action<Tween> action, Predicate<Tween> match = null)
        {
            int count = 0;
            foreach (Tween tween in Active.ToArray())
            {
                if (tween.active && tween.sequenceParent == null && (match != null ? match(tween) : Matches(tween, targetOrId)))
                {
                    action(tween);
                    count++;
                }
            }
            return count;
        }

        internal static void Kill(Tween tween, bool complete)
        {
            if (tween == null || !tween.active)
            {
                return;
            }
            if (complete && !tween.isComplete)
            {
                tween.Complete(true);
                if (!tween.active)
                {
                    return;
                }
            }
            tween.active = false;
            tween.isPlaying = false;
            if (tween is Sequence sequence)
            {
                sequence.KillChildren();
            }
            tween.onKill?.Invoke();
            Active.Remove(tween);
        }
    }

    /// <summary>What the frame loop steps the tweens from.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            // Time.deltaTime is used even when useSmoothDeltaTime is set, and
            // maxSmoothUnscaledTime is never read. DOTween switches to Time.smoothDeltaTime when
            // that setting is on.
            TweenManager.Update(UpdateType.Normal, Time.deltaTime * DOTween.timeScale, Time.unscaledDeltaTime * DOTween.timeScale * DOTween.unscaledTimeScale);
        }

        private void LateUpdate()
        {
            TweenManager.Update(UpdateType.Late, Time.deltaTime * DOTween.timeScale, Time.unscaledDeltaTime * DOTween.timeScale * DOTween.unscaledTimeScale);
        }

        private void FixedUpdate()
        {
            TweenManager.Update(UpdateType.Fixed, Time.fixedDeltaTime * DOTween.timeScale, Time.fixedDeltaTime * DOTween.timeScale * DOTween.unscaledTimeScale);
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>
    /// A tween from a getter's value to an end value through a setter. T1 is the property's
    /// type, T2 the type the tween runs in (the same except for rotations run in euler angles).
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue;
        public T2 endValue;
        public T2 changeValue;
        /// <summary>
        /// Nothing in the stepping code here reads plugOptions. Snapping, axis constraints and
        /// alpha-only therefore have no effect on the value set, unlike DOTween, where they round
        /// the value or limit which components change.
        /// </summary>
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;

        internal Func<T1, T2> read;
        internal Func<T2, T1> write;
        internal Func<T2, T2, float, T2> lerp;
        internal Func<T2, T2, T2> add;
        internal Func<T2, T2, T2> subtract;
        internal Func<T2, T2, float, T2> evaluate;
        internal Func<T2, T2, T2> adjustEnd;
        internal bool hasStartValue;
        internal bool eased = true;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            read = v => (T2)(object)v;
            write = v => (T1)(object)v;
            lerp = ValueMath.Lerp<T2>;
            add = ValueMath.Add<T2>;
            subtract = ValueMath.Subtract<T2>;
        }

        internal override void Startup()
        {
            if (!hasStartValue)
            {
                startValue = read(getter());
            }
            if (isRelative && !isFrom)
            {
                endValue = add(startValue, endValue);
            }
            if (adjustEnd != null)
            {
                endValue = adjustEnd(startValue, endValue);
            }
            changeValue = subtract(endValue, startValue);
        }

        internal override void SpeedBasedDuration()
        {
            float distance = ValueMath.Distance(read(getter()), isRelative ? add(read(getter()), endValue) : endValue);
            duration = distance / duration;
        }

        internal override void MakeFrom(bool relative)
        {
            T2 current = read(getter());
            T2 from = relative ? add(current, endValue) : endValue;
            endValue = current;
            startValue = from;
            hasStartValue = true;
            isFrom = true;
            setter(write(from));
        }

        internal override void ApplyLoopTime(float loopTime, int loopIndex, float previousElapsed)
        {
            T2 start = startValue;
            T2 end = endValue;
            if (loopType == LoopType.Incremental && loopIndex > 0)
            {
                for (int i = 0; i < loopIndex; i++)
                {
                    start = add(start, changeValue);
                    end = add(end, changeValue);
                }
            }
            float t = duration <= 0f ? 1f : loopTime / duration;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                t = 1f - t;
                loopTime = duration - loopTime;
            }
            float e = eased ? EasedTime(loopTime) : t;
            T2 value = evaluate != null ? evaluate(start, end, e) : lerp(start, end, e);
            setter(write(value));
        }

        public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false)
        {
            endValue = (T2)newEndValue;
            if (newDuration > 0f)
            {
                duration = newDuration;
            }
            if (startupDone)
            {
                if (snapStartValue)
                {
                    startValue = read(getter());
                }
                changeValue = subtract(endValue, startValue);
            }
            return this;
        }
    }

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>DOTween's debug settings.</summary>
    public class DODebugSettings
    {
        public LogBehaviour logBehaviour
        {
            get => DOTween.logBehaviour;
            set => DOTween.logBehaviour = value;
        }

        public bool debugMode
        {
            get => DOTween.debugMode;
            set => DOTween.debugMode = value;
        }

        public bool debugStoreTargetId;
        public bool safeModeLogBehaviour;
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Options of a tween with none.</summary>
    public struct NoOptions
    {
    }

    /// <summary>Float tween options.</summary>
    public struct FloatOptions
    {
        public bool snapping;
    }

    /// <summary>Vector tween options.</summary>
    public struct VectorOptions
    {
        public AxisConstraint axisConstraint;
        public bool snapping;
    }

    /// <summary>Color tween options.</summary>
    public struct ColorOptions
    {
        public bool alphaOnly;
    }

    /// <summary>Rotation tween options.</summary>
    public struct QuaternionOptions
    {
        public RotateMode rotateMode;
        public AxisConstraint axisConstraint;
        public Vector3 up;
    }

    /// <summary>Punch and shake options.</summary>
    public struct Vector3ArrayOptions
    {
        public AxisConstraint axisConstraint;
        public bool snapping;
    }
}

namespace DG.Tweening.Plugins
{
    /// <summary>Stands for the plugin set; tweens do their own arithmetic here.</summary>
    public static class PluginsManager
    {
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>A path's waypoints as given.</summary>
    public class Path
    {
        public PathType type;
        public Vector3[] wps;

        /// <summary>
        /// This stub keeps only the type and the waypoints, ignores subdivisionsXSegment and
        /// computes nothing about the path. DOTween's Path works out the path's lengths from its
        /// segments.
        /// </summary>
        public Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.type = type;
            wps = waypoints;
        }
    }
}
