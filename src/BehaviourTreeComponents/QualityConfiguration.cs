namespace BehaviourTreeComponents
{
    /// <summary>
    /// One set of graphics options; the detail levels go from 0 (highest) to 3 (lowest).
    /// </summary>
    public class QualityConfiguration
    {
        /// <summary>
        /// The detail levels of the set.
        /// </summary>
        public class DetailLevels
        {
            public int modelDetailSetting;
            public int vfxDetailSetting;
        }

        public DetailLevels qualitySettings = new DetailLevels();
    }
}
