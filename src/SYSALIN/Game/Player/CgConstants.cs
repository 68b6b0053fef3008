namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Fixed numbers of the local player's systems.
    /// </summary>
    public static class CgConstants
    {
        /// <summary>
        /// Flashlight charge regained per second.
        /// </summary>
        public const float PLAYER_BATTERY_CHARGE_RATE = 5f;
    }
}
