using UnityEngine;
using UnityEngine.UIElements;

namespace UI.ObjectMarker
{
    /// <summary>
    /// The marker's use of the bar: a fixed number of segments filled by a 0 to 1 progress, a
    /// shield overlay and an invulnerable state.
    /// </summary>
    public partial class SegmentedHealthBarVE
    {
        public const string SHIELDED_CLASS = "segmented-bar--shielded";
        public const string INVULNERABLE_CLASS = "segmented-bar--invulnerable";

        /// <summary>
        /// Number of pips the bar is split into once Init runs.
        /// </summary>
        public int Segments = 1;
        public float SegmentGap;
        public bool resizable = true;
        public float Progress;
        public float ShieldProgress;
        public bool Invulnerable;
        public HealthBarTooltip toolTip;

        /// <summary>
        /// The tooltip a bar may show while hovered; Destroy takes it off the screen.
        /// </summary>
        public class HealthBarTooltip : VisualElement
        {
            public void Destroy() => RemoveFromHierarchy();
        }

        public SegmentedHealthBarVE(int segments, float segmentGap) : this()
        {
            Segments = segments;
            SegmentGap = segmentGap;
        }

        /// <summary>
        /// Builds Segments pips of one point each, all full.
        /// </summary>
        public void Init()
        {
            pipCapacity = 1f;
            maxValue = Mathf.Max(Segments, 1);
            value = maxValue;
        }

        /// <summary>
        /// Fills the bar to a 0 to 1 share of its segments.
        /// </summary>
        public void SetProgress(float progress)
        {
            Progress = Mathf.Clamp01(progress);
            value = Progress * maxValue;
        }

        public void SetShieldProgress(float progress)
        {
            ShieldProgress = Mathf.Clamp01(progress);
            EnableInClassList(SHIELDED_CLASS, ShieldProgress > 0f);
        }

        public void ToggleInvulnerable(bool state)
        {
            Invulnerable = state;
            EnableInClassList(INVULNERABLE_CLASS, state);
        }
    }
}
