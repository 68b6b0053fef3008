using Photon.Pun;
using SYSALIN.Client.Quests.SectorTwists;

namespace SYSALIN.Space
{
    /// <summary>
    /// The ship's network side as the HUD reads it: the room's clock.
    /// </summary>
    public partial class PlayerControlledShip
    {
        public ShipNetworkManager NetworkManager => ShipNetworkManager.Shared;
    }

    /// <summary>
    /// The room's clock, in seconds and ticks.
    /// </summary>
    public class ShipNetworkManager
    {
        public static readonly ShipNetworkManager Shared = new ShipNetworkManager();

        public SectorTwistNetwork.ServerTimeInfo ServerTime => new SectorTwistNetwork.ServerTimeInfo(PhotonNetwork.Time);
    }
}
