namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    public partial class CallReinforcementsStateLogic
    {
        /// <summary>
        /// Heads for the player ship, at the scout's own height, to place the tracker.
        /// </summary>
        private void HeadForPlayer()
        {
            scoutController.ShipMover.MoveShip(scoutController.GetPositionNearPlayer());
        }
    }
}
