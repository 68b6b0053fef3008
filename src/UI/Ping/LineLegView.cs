using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Ping
{
    /// <summary>
    /// The leg drawn from a marker down to the point it marks: a child element of the marker that
    /// is shown while the marker is focused.
    /// </summary>
    public class LineLegView
    {
        public const string LEG_STYLE = "marker-leg";
        public const string LEG_FOCUSED_STYLE = "marker-leg--focused";

        public readonly VisualElement Owner;
        public readonly VisualElement Leg;

        /// <summary>
        /// The world point the leg starts from.
        /// </summary>
        public Vector3 Start { get; private set; }

        public MarkerState State { get; private set; }

        public LineLegView(VisualElement owner, MarkerState state)
        {
            Owner = owner;
            Leg = new VisualElement { name = "leg", pickingMode = PickingMode.Ignore };
            Leg.AddToClassList(LEG_STYLE);
            owner.Add(Leg);
            SetState(state);
        }

        public void SetStart(Vector3 start)
        {
            Start = start;
        }

        /// <summary>
        /// Shows the leg when focused and hides it otherwise.
        /// </summary>
        public void SetState(MarkerState state)
        {
            State = state;
            Leg.EnableInClassList(LEG_FOCUSED_STYLE, state == MarkerState.Focused);
            Leg.style.display = state == MarkerState.Focused ? DisplayStyle.Flex : DisplayStyle.None;
        }
    }
}
