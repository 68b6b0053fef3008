using SYSALIN.Space;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// Whether a person plays this player (it has a network player behind it).
        /// </summary>
        public bool IsPlayer() => PhotonPlayer != null;

        /// <summary>
        /// Whether both players are in the same sector.
        /// </summary>
        public bool IsInSameBattlezone(Player other)
        {
            return other != null && CachedSector == other.CachedSector;
        }

        /// <summary>
        /// The craft the player is aboard.
        /// </summary>
        public SpaceCraft SpaceCraft => CurrentShip;
    }
}
