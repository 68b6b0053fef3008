using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// A magazine of bullets in a socket: how many it holds and how many it can.
    /// </summary>
    public class AmmoPayload : SocketPayload
    {
        [SerializeField]
        public int ammoAmount;

        [SerializeField]
        public int MaxBullets;
    }
}
