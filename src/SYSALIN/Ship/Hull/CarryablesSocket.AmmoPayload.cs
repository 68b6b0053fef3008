using SYSALIN.Ship.Object;

namespace SYSALIN.Ship.Hull
{
    public partial class CarryablesSocket
    {
        /// <summary>
        /// How the carryable in the socket shows its load, or null when the socket is empty or its
        /// carryable shows none.
        /// </summary>
        public SocketPayload payload => Payload != null ? Payload.GetComponent<SocketPayload>() : null;

        /// <summary>
        /// The bullets in the socket's magazine; 0 without one.
        /// </summary>
        public int GetPayload() => payload is AmmoPayload ammo ? ammo.ammoAmount : 0;

        /// <summary>
        /// The bullets the socket's magazine can hold; 0 without one.
        /// </summary>
        public int GetMaxPayload() => payload is AmmoPayload ammo ? ammo.MaxBullets : 0;
    }
}
