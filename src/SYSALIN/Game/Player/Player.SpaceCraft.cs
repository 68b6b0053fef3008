namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The spacecraft the player belongs to, by id.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// The network id (view id) of the spacecraft the player is aboard; -1 when on none.
        /// </summary>
        public int SpaceCraftId => CurrentShip != null ? CurrentShip.ViewID : -1;
    }
}
