// Stand-in for DOTween (DG.Tweening): the settings, control and sequence-building extension methods.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Settings chained onto a tween as it is made.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            return t.SetAutoKill(true);
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null)
            {
                t.autoKill = autoKillOnCompletion;
            }
            return t;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            if (t != null)
            {
                t.id = objectId;
            }
            return t;
        }

        public static T SetId<T>(this T t, string stringId) where T : Tween
        {
            if (t != null)
            {
                t.stringId = stringId;
                t.id = stringId;
            }
            return t;
        }

        public static T SetId<T>(this T t, int intId) where T : Tween
        {
            if (t != null)
            {
                t.intId = intId;
                t.id = intId;
            }
            return t;
        }

        public static T SetLink<T>(this T t, GameObject gameObject, LinkBehaviour behaviour = LinkBehaviour.KillOnDestroy) where T : Tween
        {
            if (t != null)
            {
                t.link = gameObject;
                t.linkBehaviour = behaviour;
            }
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null)
            {
                t.target = target;
            }
            return t;
        }

        /// <summary>
        /// Loop counts below -1 are stored as given in this stub, unlike DOTween, which turns any
        /// such count into -1 (infinite loops).
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.startupDone)
            {
                t.loops = loops == 0 ? 1 : loops;
                if (t.sequenceParent != null)
                {
                    t.loops = Math.Max(t.loops, 1);
                }
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.startupDone)
            {
                t.SetLoops(loops);
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.easeType = ease;
                t.easeCurve = null;
                t.customEase = null;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            if (t != null)
            {
                t.SetEase(ease);
                t.easeOvershootOrAmplitude = overshoot;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (t != null)
            {
                t.SetEase(ease);
                t.easeOvershootOrAmplitude = amplitude;
                t.easePeriod = period;
            }
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (t != null)
            {
                t.easeType = Ease.INTERNAL_Custom;
                t.easeCurve = animCurve;
                t.customEase = null;
            }
            return t;
        }

        public static T SetEase<T>(this T t, EaseFunction customEase) where T : Tween
        {
            if (t != null)
            {
                t.easeType = Ease.INTERNAL_Custom;
                t.easeCurve = null;
                t.customEase = customEase;
            }
            return t;
        }

        /// <summary>
        /// The recyclable argument is ignored and nothing is set in this stub, unlike DOTween,
        /// which records whether the tween is pooled for reuse after it is killed.
        /// </summary>
        public static T SetRecyclable<T>(this T t, bool recyclable = true) where T : Tween
        {
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            return t.SetUpdate(DOTween.defaultUpdateType, isIndependentUpdate);
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            return t.SetUpdate(updateType, DOTween.defaultTimeScaleIndependent);
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            if (t != null)
            {
                t.updateType = updateType;
                t.isIndependentUpdate = isIndependentUpdate;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.startupDone)
            {
                t.delay = delay;
                t.elapsedDelay = 0f;
            }
            return t;
        }

        /// <summary>
        /// The asPrependedIntervalIfSequence flag is ignored in this stub, so a sequence always
        /// gets a plain delay, unlike DOTween, which prepends an interval to a sequence when the
        /// flag is true.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay, bool asPrependedIntervalIfSequence) where T : Tween
        {
            return t.SetDelay(delay);
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            return t.SetRelative(true);
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (t != null && !t.startupDone && !t.isFrom)
            {
                t.isRelative = isRelative;
            }
            return t;
        }

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            if (t != null && !t.startupDone)
            {
                t.isSpeedBased = isSpeedBased;
            }
            return t;
        }

        /// <summary>
        /// The inverted argument is ignored and nothing is set in this stub, unlike DOTween, which
        /// marks the tween to play its values in reverse.
        /// </summary>
        public static T SetInverted<T>(this T t, bool inverted = true) where T : Tween
        {
            return t;
        }

        public static T From<T>(this T t) where T : Tweener
        {
            return t.From(false);
        }

        public static T From<T>(this T t, bool isRelative) where T : Tweener
        {
            if (t != null && t.active && !t.startupDone && !t.isFrom)
            {
                t.MakeFrom(isRelative);
            }
            return t;
        }

        /// <summary>
        /// The setImmediately flag is ignored in this stub, unlike DOTween, which uses it to choose
        /// whether the target jumps to the from value at once.
        /// </summary>
        public static T From<T>(this T t, bool setImmediately, bool isRelative) where T : Tweener
        {
            return t.From(isRelative);
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onStart = action;
            }
            return t;
        }

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onPlay = action;
            }
            return t;
        }

        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onPause = action;
            }
            return t;
        }

        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onRewind = action;
            }
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onUpdate = action;
            }
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onStepComplete = action;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onKill = action;
            }
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            if (t != null)
            {
                t.onWaypointChange = action;
            }
            return t;
        }

        /// <summary>
        /// Unlike DOTween, this stub copies neither onWaypointChange nor the ease overshoot,
        /// amplitude and period.
        /// </summary>
        public static T SetAs<T>(this T t, Tween asTween) where T : Tween
        {
            if (t == null || asTween == null)
            {
                return t;
            }
            t.timeScale = asTween.timeScale;
            t.isBackwards = asTween.isBackwards;
            t.target = asTween.target;
            t.id = asTween.id;
            t.onStart = asTween.onStart;
            t.onPlay = asTween.onPlay;
            t.onRewind = asTween.onRewind;
            t.onUpdate = asTween.onUpdate;
            t.onStepComplete = asTween.onStepComplete;
            t.onComplete = asTween.onComplete;
            t.onKill = asTween.onKill;
            t.loops = asTween.loops;
            t.loopType = asTween.loopType;
            t.delay = asTween.delay;
            t.isRelative = asTween.isRelative;
            t.easeType = asTween.easeType;
            t.easeCurve = asTween.easeCurve;
            t.customEase = asTween.customEase;
            t.updateType = asTween.updateType;
            t.isIndependentUpdate = asTween.isIndependentUpdate;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            return s?.DoAppend(t);
        }

        public static Sequence Prepend(this Sequence s, Tween t)
        {
            return s?.DoPrepend(t);
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            return s?.DoJoin(t);
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            return s?.DoInsert(atPosition, t);
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            return s?.DoAppendInterval(interval);
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            return s?.DoPrependInterval(interval);
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            return s?.DoAppendCallback(callback);
        }

        public static Sequence PrependCallback(this Sequence s, TweenCallback callback)
        {
            return s?.DoPrependCallback(callback);
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            return s?.DoInsertCallback(atPosition, callback);
        }
    }

    /// <summary>Control calls on a made tween.</summary>
    public static class TweenExtensions
    {
        public static void Complete(this Tween t)
        {
            t.Complete(false);
        }

        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (t == null || !t.active || t.sequenceParent != null)
            {
                return;
            }
            if (t.loops < 0)
            {
                return;
            }
            if (!t.startupDone)
            {
                t.DoStartup();
            }
            bool backwards = t.isBackwards;
            t.isBackwards = false;
            t.GotoElapsed(t.FullDuration, withCallbacks);
            t.isBackwards = backwards;
            t.isComplete = true;
            t.isPlaying = false;
            if (!withCallbacks && t.autoKill && t.active)
            {
                TweenManager.Kill(t, false);
            }
        }

        public static void Flip(this Tween t)
        {
            if (t != null && t.active)
            {
                t.isBackwards = !t.isBackwards;
            }
        }

        public static void ForceInit(this Tween t)
        {
            if (t != null && t.active)
            {
                t.DoStartup();
            }
        }

        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            t.GotoElapsed(to, false);
            t.isPlaying = andPlay && !t.isComplete;
        }

        public static void GotoWithCallbacks(this Tween t, float to, bool andPlay = false)
        {
            if (t == null || !t.active)
            {
                return;
            }
            t.GotoElapsed(to, true);
            t.isPlaying = andPlay && !t.isComplete;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            TweenManager.Kill(t, complete);
        }

        public static void ManualUpdate(this Tween t, float deltaTime, float unscaledDeltaTime)
        {
            if (t != null)
            {
                t.Step(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            }
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.isPlaying)
            {
                t.isPlaying = false;
                t.onPause?.Invoke();
            }
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && !t.isPlaying && !(t.isComplete && !t.isBackwards))
            {
                t.isPlaying = true;
                if (t.playedOnce)
                {
                    t.onPlay?.Invoke();
                }
            }
            return t;
        }

        public static void PlayBackwards(this Tween t)
        {
            if (t != null && t.active)
            {
                t.isBackwards = true;
                t.isPlaying = t.elapsed > 0f;
            }
        }

        public static void PlayForward(this Tween t)
        {
            if (t != null && t.active)
            {
                t.isBackwards = false;
                t.isPlaying = !t.isComplete;
            }
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (changeDelayTo >= 0f)
            {
                t.delay = changeDelayTo;
            }
            t.isBackwards = false;
            t.Rewind(includeDelay);
            t.isPlaying = true;
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active)
            {
                return;
            }
            t.isPlaying = false;
            if (t.startupDone)
            {
                bool backwards = t.isBackwards;
                t.isBackwards = false;
                t.isComplete = false;
                t.GotoElapsed(0f, false);
                t.isBackwards = backwards;
            }
            if (t is Sequence sequence)
            {
                sequence.RewindChildren();
            }
            float keptDelay = t.elapsedDelay;
            t.ResetToStart();
            if (!includeDelay)
            {
                t.elapsedDelay = keptDelay;
            }
            t.onRewind?.Invoke();
        }

        /// <summary>
        /// This stub only plays backwards from the current position, so every elapsed loop is
        /// played back, unlike DOTween, which first skips completed loops so that only the current
        /// one is rewound.
        /// </summary>
        public static void SmoothRewind(this Tween t)
        {
            t.PlayBackwards();
        }

        public static void TogglePause(this Tween t)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (t.isPlaying)
            {
                t.Pause();
            }
            else
            {
                t.Play();
            }
        }

        public static int CompletedLoops(this Tween t)
        {
            return t == null || !t.active ? 0 : t.CompletedLoopsAt(t.elapsed);
        }

        public static float Delay(this Tween t)
        {
            return t == null || !t.active ? 0f : t.delay;
        }

        public static float ElapsedDelay(this Tween t)
        {
            return t == null || !t.active ? 0f : t.elapsedDelay;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null || !t.active)
            {
                return 0f;
            }
            return includeLoops ? t.FullDuration : t.duration;
        }

        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null || !t.active)
            {
                return 0f;
            }
            if (includeLoops || t.duration <= 0f)
            {
                return t.elapsed;
            }
            return t.isComplete ? t.duration : t.elapsed - t.CompletedLoopsAt(t.elapsed) * t.duration;
        }

        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            float duration = t.Duration(includeLoops);
            return duration <= 0f || float.IsInfinity(duration) ? 0f : t.Elapsed(includeLoops) / duration;
        }

        public static float ElapsedDirectionalPercentage(this Tween t)
        {
            float p = t.ElapsedPercentage(false);
            return t != null && t.isBackwards ? 1f - p : p;
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        public static bool IsBackwards(this Tween t)
        {
            return t != null && t.active && t.isBackwards;
        }

        public static bool IsComplete(this Tween t)
        {
            return t != null && t.active && t.isComplete;
        }

        public static bool IsInitialized(this Tween t)
        {
            return t != null && t.active && t.startupDone;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.isPlaying;
        }

        public static int Loops(this Tween t)
        {
            return t == null || !t.active ? 0 : t.loops;
        }

        /// <summary>For a coroutine: waits until the tween is complete or killed.</summary>
        public static IEnumerator WaitForCompletion(this Tween t)
        {
            while (t != null && t.active && !t.isComplete)
            {
                yield return null;
            }
        }

        /// <summary>For a coroutine: waits until the tween is killed.</summary>
        public static IEnumerator WaitForKill(this Tween t)
        {
            while (t != null && t.active)
            {
                yield return null;
            }
        }

        /// <summary>For a coroutine: waits until the tween starts.</summary>
        public static IEnumerator WaitForStart(this Tween t)
        {
            while (t != null && t.active && !t.playedOnce)
            {
                yield return null;
            }
        }
    }
}
