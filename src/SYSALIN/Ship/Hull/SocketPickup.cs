namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// What a socket holds for pickup, read fresh on each access.
    /// </summary>
    public class SocketPickup
    {
        private readonly CarryablesSocket _socket;

        public SocketPickup(CarryablesSocket socket)
        {
            _socket = socket;
        }

        public SocketPickupState Value => new SocketPickupState(_socket != null ? _socket.Payload : null);
    }
}
