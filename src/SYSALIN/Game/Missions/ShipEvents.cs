namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The names of the player ship's events dispatched through GameEventDispatcher.
    /// </summary>
    public static class ShipEvents
    {
        /// <summary>
        /// Dispatched with the ship, the void jump state it left and the one it entered.
        /// </summary>
        public const string VoidJump_State_Changed = nameof(VoidJump_State_Changed);
    }
}
