using Gameplay.Carryables;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The socket's state and routes as scenario actions set them, and the notice that its
    /// interaction options need refreshing.
    /// </summary>
    public partial class CarryablesSocket : IWithCarryablesSocket
    {
        /// <summary>
        /// The ways carryables may pass through the socket.
        /// </summary>
        public DockInputOutputRouteFlags InputOutputFlags =>
            (IsInput ? DockInputOutputRouteFlags.AllowInserting : DockInputOutputRouteFlags.None)
            | (IsOutput ? DockInputOutputRouteFlags.AllowRetrieving : DockInputOutputRouteFlags.None);

        /// <summary>
        /// Set when the socket's interaction options must be built again.
        /// </summary>
        [System.NonSerialized] public bool ShouldRefreshOptions;

        CarryablesSocket IWithCarryablesSocket.CarryablesSocket => this;

        /// <summary>
        /// Puts the socket in the state, keeping its routes.
        /// </summary>
        public void SetSocketState(SocketState state)
        {
            SetSocketState(IsInput, IsOutput, state, state, true);
        }

        public void ChangeShouldRefreshOptions()
        {
            ShouldRefreshOptions = true;
        }

        /// <summary>
        /// Lets carryables in when inserting is allowed, and out when retrieving is.
        /// </summary>
        public void SetInputOutputFlags(DockInputOutputRouteFlags flags)
        {
            IsInput = (flags & DockInputOutputRouteFlags.AllowInserting) != 0;
            IsOutput = (flags & DockInputOutputRouteFlags.AllowRetrieving) != 0;
        }
    }
}
