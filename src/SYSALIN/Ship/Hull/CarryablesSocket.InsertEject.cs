using Gameplay.Carryables;
using SYSALIN.Network;
using SYSALIN.Objects;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The socket's insert and eject news as channels: who put what in, and what left.
    /// </summary>
    public partial class CarryablesSocket
    {
        private Channel<ICarryablesSocket, SYSALIN.Game.Player.Player, CarryableObject> _onCarryableInserted;
        private Channel<ICarryablesSocket, CarryableObject> _onCarryableEjected;

        /// <summary>
        /// The carryable the socket holds; null when empty.
        /// </summary>
        public CarryableObject InsertedCarryable => Payload;

        /// <summary>
        /// Raised with this socket, the player who inserted (null when no player did) and the
        /// carryable, each time the socket acquires one.
        /// </summary>
        public Channel<ICarryablesSocket, SYSALIN.Game.Player.Player, CarryableObject> onCarryableInserted
        {
            get
            {
                if (_onCarryableInserted == null)
                {
                    var channel = new Channel<ICarryablesSocket, SYSALIN.Game.Player.Player, CarryableObject>(null);
                    _onCarryableInserted = channel;
                    OnAcquireCarryable += (carrier, carryable, previousCarrier) =>
                        channel.Publish(this, previousCarrier as SYSALIN.Game.Player.Player, carryable);
                }
                return _onCarryableInserted;
            }
        }

        /// <summary>
        /// Raised with this socket and the carryable each time one leaves it.
        /// </summary>
        public Channel<ICarryablesSocket, CarryableObject> onCarryableEjected
        {
            get
            {
                if (_onCarryableEjected == null)
                {
                    var channel = new Channel<ICarryablesSocket, CarryableObject>(null);
                    _onCarryableEjected = channel;
                    OnRemoveCarryable += (carrier, carryable) => channel.Publish(this, carryable);
                }
                return _onCarryableEjected;
            }
        }
    }
}
