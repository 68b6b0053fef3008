using System;
using Photon.Pun;

namespace SYSALIN.Space
{
    /// <summary>
    /// Who is aboard the players' ship, and the notice that its platform meshes were rebuilt.
    /// </summary>
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// The handler of the ship platform's meshes.
        /// </summary>
        public static readonly ShipPlatformMeshHandler PlatformMeshHandler = new ShipPlatformMeshHandler();

        /// <summary>
        /// The players aboard: everyone in the room crews the one ship.
        /// </summary>
        public Photon.Realtime.Player[] RegisteredOccupants => PhotonNetwork.PlayerList ?? Array.Empty<Photon.Realtime.Player>();

        /// <summary>
        /// Tells listeners when the platform's renderers were rebuilt, as happens when someone
        /// boards or leaves.
        /// </summary>
        public class ShipPlatformMeshHandler
        {
            public event Action OnRenderersInvalidated;
        }
    }
}
