using SYSALIN.Space;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The session's player ship as the scenarios reach it: its object and the sector it is in.
    /// </summary>
    public partial class SessionProvider
    {
        /// <summary>
        /// The sector something is in.
        /// </summary>
        public class SectorContext
        {
            public GameSessionSector Sector;
        }

        /// <summary>
        /// The player ship: its object in the scene and its sector.
        /// </summary>
        public class SessionShip
        {
            public OrbitObject ObjData;
            public readonly SectorContext ContextSector = new SectorContext();
        }

        public static readonly SessionShip PlayerShip = new SessionShip();

        /// <summary>
        /// Sets the ship the players fly and the sector it is in.
        /// </summary>
        public static void SetPlayerShip(OrbitObject ship, GameSessionSector sector)
        {
            PlayerShip.ObjData = ship;
            PlayerShip.ContextSector.Sector = sector;
        }

        /// <summary>
        /// True while the player ship is set and not destroyed.
        /// </summary>
        public static bool IsPlayerShipValid()
        {
            return PlayerShip.ObjData != null && !PlayerShip.ObjData.IsDestroyed;
        }
    }
}
