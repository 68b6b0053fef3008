namespace SYSALIN.Space
{
    /// <summary>
    /// Switches for debug aids that are off in play.
    /// </summary>
    public static class GlobalToggles
    {
        /// <summary>
        /// Shows a sphere at each active effect's offset on its object.
        /// </summary>
        public static bool ENABLE_EFFECT_DEBUG = false;
    }
}
