using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// A timed world activity a marker can stand for; its timer data names it, and its icons
    /// are shown while it is in progress and in the world.
    /// </summary>
    public class Activity
    {
        /// <summary>
        /// The activity's name and the localization key of its name; a key of 0 or less means
        /// the name is not localized.
        /// </summary>
        public class TimerData
        {
            public int LocalizationKey;
            public string ActivityName;
        }

        /// <summary>
        /// The scene object running the activity, held so its destruction can be told.
        /// </summary>
        public class ReferenceWrapper
        {
            public Object Value;

            public bool IsNotDestroyed => Value != null;
        }

        public TimerData WorldActivityTimerData = new TimerData();
        public Sprite ProgressMarkerIcon;
        public Sprite WorldIcon;
        public ReferenceWrapper activityReferenceWrapper = new ReferenceWrapper();
    }
}
