using Gameplay.Carryables;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The socket's state under the name its item handlers use.
    /// </summary>
    public partial class CarryablesSocket
    {
        /// <summary>
        /// Reads <see cref="CurrentState"/>; setting it goes through <see cref="SetState"/>, so
        /// listeners hear of a real change.
        /// </summary>
        public SocketState SocketState
        {
            get => CurrentState;
            set => SetState(value);
        }
    }
}
