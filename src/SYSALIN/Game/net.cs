using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// The game's network settings for enemies: how far out they are synced and how many new ones
    /// per send, the transport's simulation, and distances from the client's ship.
    /// </summary>
    public class net
    {
        public static net Instance { get; } = new net();

        /// <summary>
        /// The simulated transport: the factor snapshots are played back with.
        /// </summary>
        public class TransportSimulator
        {
            public float network_snapshot = 1f;
        }

        public readonly TransportSimulator _transportSimulator = new TransportSimulator();

        /// <summary>
        /// Beyond this distance an idle enemy is synced rarely; beyond _maxEnemyNetworkDistance not
        /// at all.
        /// </summary>
        public float _maxStaticEnemyNetworkDistance = 500f;
        public float _maxEnemyNetworkDistance = 2000f;

        /// <summary>
        /// How many enemies' new data goes out in one send.
        /// </summary>
        public int _maxNewEnemyDataPerSerialize = 3;

        /// <summary>
        /// The client's ship; null without one.
        /// </summary>
        public PlayerControlledShip ClientShip => PlayerControlledShip.Instance;

        /// <summary>
        /// True once the object has finished its network set-up on this client.
        /// </summary>
        public bool IsClientReadyFor(OrbitObject orbitObject) => orbitObject != null && orbitObject.isInitialized;

        /// <summary>
        /// The distance from the client's ship (its torpedo bay: the ship's position) to the point;
        /// 0 without a ship.
        /// </summary>
        public float DistanceFromClientShipTorpedoBay(Vector3 position)
        {
            var ship = PlayerControlledShip.Instance;
            return ship != null ? Vector3.Distance(ship.transform.position, position) : 0f;
        }
    }
}
