using SYSALIN.Network;
using SYSALIN.Ship.Status;
using SYSALIN.Space;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The helm's link to the ship's cruising status and its analytics: where it tells and
    /// hears the cruising mode, and the ship's analytics event it builds for a trip.
    /// </summary>
    public partial class Helm
    {
        /// <summary>
        /// The current game's channel of the ship's cruising mode; none outside a game.
        /// </summary>
        public Channel<PlayerControlledShip, CruisingModeStatus> CruiseStatusChannel =>
            SYSALIN.Game.ClientGame.Current?.ModelEventBus?.OnCruisingModeStatusChanged;

        /// <summary>
        /// The ship's analytics event from what the ship holds now: its name as id, and the given
        /// player as owner.
        /// </summary>
        public ShipAnalyticsEvent ConstructAnalyticEventFromStored(int ownerActorNumber)
        {
            var ship = Ship;
            return new ShipAnalyticsEvent
            {
                Ship_ID = ship != null ? ship.shipName : name,
                Ship_Owner = ownerActorNumber.ToString()
            };
        }
    }
}
