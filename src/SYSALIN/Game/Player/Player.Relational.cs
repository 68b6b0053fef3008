namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's relation to the game's objects.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// The ship the local player plays on, when it has one; null otherwise and for remote
        /// players.
        /// </summary>
        public PlayerRelationalState RelationalState
        {
            get
            {
                if (this is LocalPlayer local && local.ActiveShip != null)
                    return new PlayerRelationalShip(local.ActiveShip);
                return null;
            }
        }
    }
}
