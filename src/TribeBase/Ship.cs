using System.Linq;
using SYSALIN.Ship;

namespace TribeBase
{
    /// <summary>
    /// The ship's side of the session, as the tally reads it.
    /// </summary>
    public static class Ship
    {
        /// <summary>
        /// The scene the ship plays: the current game session's sectors, in their order.
        /// </summary>
        public static ShipScene ActiveScene => new ShipScene(GameSession.Instance);
    }

    /// <summary>
    /// A game session's sectors, as the ship's scene holds them.
    /// </summary>
    public class ShipScene
    {
        public readonly GameSessionSceneSectors SectorData = new GameSessionSceneSectors();

        public ShipScene(GameSession session)
        {
            if (session != null)
                SectorData.sectors.AddRange(session.AvailableSectors.OrderBy(entry => entry.Key).Select(entry => entry.Value));
        }
    }
}
