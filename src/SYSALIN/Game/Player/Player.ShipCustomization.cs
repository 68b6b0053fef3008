namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's record of the ships it owns.
    /// </summary>
    public partial class Player
    {
        public ShipCustomizationWrapper ShipCustomizationWrapper = new ShipCustomizationWrapper();
    }
}
