namespace SYSALIN.Network
{
    /// <summary>
    /// This client's own objects in the networked world: its player and its player's ship.
    /// </summary>
    public static class NetworkWorld
    {
        /// <summary>
        /// The player this client plays; null before it is spawned.
        /// </summary>
        public static SYSALIN.Game.Player.Player GetLocalPlayer => SYSALIN.Game.Player.LocalPlayer.Instance;

        /// <summary>
        /// The ship of this client's crew; null while there is none.
        /// </summary>
        public static SYSALIN.Space.PlayerControlledShip GetLocalPlayerShip()
        {
            return SYSALIN.Space.PlayerControlledShip.LocalPlayerShip;
        }
    }
}
