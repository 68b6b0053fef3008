namespace SYSALIN.Utils
{
    /// <summary>
    /// How factions pick their targets: AGGRESSIVE lets a neutral (faction 0) attacker target any
    /// other faction, PASSIVE lets only two different non-neutral, non-ally factions fight.
    /// </summary>
    public partial class ObjectRegistry
    {
        public enum OFFENSE_BEHAVIOR
        {
            AGGRESSIVE,
            PASSIVE
        }

        public static OFFENSE_BEHAVIOR DEFAULT_OFFENSE_BEHAVIOR = OFFENSE_BEHAVIOR.AGGRESSIVE;
    }
}
