using System;
using UnityEngine.UIElements;

public partial class ClonetubeUIController
{
    /// <summary>
    /// Half the heartbeat anchor's laid-out width, as Update last published it.
    /// </summary>
    public float _heartbeatHalfWidth;

    public void OnLocalPlayerEntered(float heartbeatHalfWidth)
    {
        _heartbeatHalfWidth = heartbeatHalfWidth;
    }

    /// <summary>
    /// Moves the anchor to the given fraction (0..1) of its parent's width and keeps the whole
    /// percent in <paramref name="percent"/>; nothing moves while the percent is unchanged.
    /// </summary>
    public void UpdateAnchor(VisualElement anchor, float fraction, ref int percent)
    {
        int newPercent = (int)(Math.Max(0f, Math.Min(1f, fraction)) * 100f);
        if (newPercent == percent || anchor == null)
            return;

        percent = newPercent;
        anchor.style.left = new StyleLength(Length.Percent(newPercent));
    }

    public partial class RepeatedScheduledAnimation
    {
        /// <summary>
        /// The time between two steps.
        /// </summary>
        public const long StepIntervalMs = 100;

        /// <summary>
        /// Steps the target every StepIntervalMs from 0 by <paramref name="stepSize"/>, wrapping
        /// after <paramref name="maxSteps"/>; starts paused until Resume.
        /// </summary>
        public RepeatedScheduledAnimation(VisualElement target, Action<int> stepAction, int maxSteps, int stepSize)
        {
            Target = target;
            StepAction = stepAction;
            MaxSteps = maxSteps;
            StepSize = stepSize;
            _scheduledItem = target?.schedule.Execute(DoStep).Every(StepIntervalMs);
            _scheduledItem?.Pause();
        }
    }
}
