namespace UI.ObjectMarker
{
    /// <summary>
    /// A timed world activity a marker can stand for; its timer data names it.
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

        public TimerData WorldActivityTimerData = new TimerData();
    }
}
