namespace SYSALIN.Game
{
    /// <summary>
    /// The encounter settings of the session being played.
    /// </summary>
    public class EncounterCache
    {
        public EncounterSettings settings = new EncounterSettings();

        /// <summary>
        /// Settings the encounters and the astral map read.
        /// </summary>
        public class EncounterSettings
        {
            /// <summary>
            /// Endless mode: the astral map draws no connections between sectors.
            /// </summary>
            public bool f;
        }
    }
}
