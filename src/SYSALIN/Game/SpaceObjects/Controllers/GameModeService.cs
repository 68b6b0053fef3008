using Photon.Pun;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The settings of the game mode being played.
    /// </summary>
    public static class GameModeService
    {
        /// <summary>
        /// A game mode's settings: whether it is played online.
        /// </summary>
        public class Settings
        {
            public bool Online;
        }

        /// <summary>
        /// Online while connected and not in offline mode.
        /// </summary>
        public static Settings GetCurrentSettings()
        {
            return new Settings { Online = PhotonNetwork.IsConnected && !PhotonNetwork.OfflineMode };
        }
    }
}
