/*
 * Drives one booster bar, whose charge is shown as the width percentage of its fill child. Init
 * must run first to find that child. The charging and discharging calls read the current width as
 * their starting point and schedule a 16 ms tick that steps the width toward 100 or 0. The Set
 * calls jump to a fixed width and pause the most recently scheduled tick.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    public class BoosterVE : StateVE
    {
        public VisualElement fill;

        public float animationProgress;
        public float animationTime;

        public IVisualElementScheduledItem boosterAnimation;

        /// <summary>
        /// The booster this gizmo stands for.
        /// </summary>
        public Transform target;

        /// <summary>
        /// Fills the bar to a 0 to 1 share at once.
        /// </summary>
        public void SetProgress(float progress)
        {
            // Unlike SetFill, this clamps both ends and tolerates a missing fill: 1.3 gives 100%
            // and -0.2 gives 0%.
            if (fill != null)
                fill.style.width = Length.Percent(Mathf.Clamp01(progress) * 100f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            fill = this.Q("fill");
            fill.style.width = Length.Percent(0f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChargingAnimation(long miliseconds)
        {
            // charges up to 100
            animationProgress = fill.style.width.value.value;
            // Stored in seconds; the tick callbacks multiply it back by 1000.
            animationTime = miliseconds / 1000f;
            boosterAnimation = schedule.Execute(FillAnimation);
            // The 16 ms period matches the per-tick step size used in FillAnimation and
            // UseAnimation.
            boosterAnimation.Every(16);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DischargingAnimation(long miliseconds)
        {
            // discharges to 0
            animationProgress = fill.style.width.value.value;
            animationTime = miliseconds / 1000f;
            boosterAnimation = schedule.Execute(UseAnimation);
            boosterAnimation.Every(16);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillAnimation(TimerState t)
        {
            // Each tick adds the share of 100% that 16 ms is of the total time. For 2000 ms that
            // is 0.8% per tick, so an empty bar fills in 125 ticks, about two seconds, and then
            // holds at 100 until paused.
            animationProgress = Mathf.Min(animationProgress + (16f / (animationTime * 1000f)) * 100f, 100f);
            fill.style.width = Length.Percent(animationProgress);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UseAnimation(TimerState t)
        {
            // Mirror of FillAnimation: it steps down by the same amount and holds at 0.
            animationProgress = Mathf.Max(animationProgress - (16f / (animationTime * 1000f)) * 100f, 0f);
            fill.style.width = Length.Percent(animationProgress);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCharged()
        {
            fill.style.width = Length.Percent(100f);
            boosterAnimation?.Pause();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEmpty()
        {
            fill.style.width = Length.Percent(0f);
            boosterAnimation?.Pause();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCooldown()
        {
            // Same visual result as SetCharged: a full bar with the animation paused.
            fill.style.width = Length.Percent(100f);
            boosterAnimation?.Pause();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFill(float normalized)
        {
            // Only the upper end is capped: 1.3 gives 100, while a negative input passes through
            // unchanged.
            float value = Mathf.Min(100, normalized * 100);
            fill.style.width = Length.Percent(value);
        }
    }
}
