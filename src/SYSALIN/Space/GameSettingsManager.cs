namespace SYSALIN.Space
{
    /// <summary>
    /// The session's damage rules that hit checks ask about: whether friendly fire is switched on.
    /// </summary>
    public static class GameSettingsManager
    {
        /// <summary>
        /// Off by default: objects of one side do not hurt each other.
        /// </summary>
        public static bool FriendlyFireEnabled;

        /// <summary>
        /// True when the rules let the source's damage reach the target: the two are enemies, or
        /// friendly fire is on. A missing side does not block the damage.
        /// </summary>
        public static bool IsFriendlyFire(OrbitObject source, OrbitObject target)
        {
            if (source == null || target == null)
            {
                return true;
            }
            return FriendlyFireEnabled || source.IsObjectFromEnemyFaction(target);
        }
    }
}
