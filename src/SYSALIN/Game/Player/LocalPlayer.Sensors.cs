using System;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The local player's sensors.
        /// </summary>
        [Serializable]
        public class PlayerSensors
        {
            /// <summary>
            /// The ray that finds the clone tube the player looks at.
            /// </summary>
            public RaySensor cloneTubeSensor;
        }

        /// <summary>
        /// The local player's sensors (set in the prefab).
        /// </summary>
        public PlayerSensors Sensors = new PlayerSensors();

        /// <summary>
        /// The player's network identity (its Photon player, with its UserId).
        /// </summary>
        public Photon.Realtime.Player ID => PhotonPlayer;
    }
}
