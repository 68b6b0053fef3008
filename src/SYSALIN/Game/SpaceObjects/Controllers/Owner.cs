using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// The side this client plays: its local player and the record, kept for its network player,
    /// of the objects it has fought.
    /// </summary>
    public class Owner
    {
        /// <summary>
        /// The objects the player has met as enemies.
        /// </summary>
        public class WinLossRecord
        {
            public readonly List<OrbitObject> Enemies = new List<OrbitObject>();
        }

        /// <summary>
        /// What is kept for the local network player.
        /// </summary>
        public class PhotonPlayerRecord
        {
            public readonly WinLossRecord WinLossTracker = new WinLossRecord();
        }

        public static Owner Instance { get; } = new Owner();

        public SYSALIN.Game.Player.Player LocalPlayer => SYSALIN.Game.Player.Player.Local;

        public PhotonPlayerRecord LocalPhotonPlayer { get; } = new PhotonPlayerRecord();
    }
}
