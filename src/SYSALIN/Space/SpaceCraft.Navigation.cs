namespace SYSALIN.Space
{
    /// <summary>
    /// How a ship shows in the session's ship list: whether an NPC flies it and the orbit object
    /// it navigates as.
    /// </summary>
    public partial class SpaceCraft
    {
        /// <summary>
        /// True for every ship that is not a player-controlled ship.
        /// </summary>
        public bool IsNpc => !IsPlayerShip;

        /// <summary>
        /// The orbit object the ship navigates as: the ship itself.
        /// </summary>
        public OrbitObject NavigationOrbitObject => this;
    }
}
