using System;
using Gameplay.Carryables;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The hull a build socket sits on, and the item states it reports to its controller.
    /// </summary>
    public partial class BuildSocket
    {
        private Action<CarryablesSocket> _iPocketableUpdated;
        private bool _forwardsItemStates;

        /// <summary>
        /// The hull among the socket's parents, or null.
        /// </summary>
        public ShipHull AttachedHull => GetComponentInParent<ShipHull>();

        /// <summary>
        /// The build box lying in the socket, or null.
        /// </summary>
        public SYSALIN.Ship.Object.BuildBox CurrentBuildBox => Payload as SYSALIN.Ship.Object.BuildBox;

        /// <summary>
        /// True while a module is installed in the socket.
        /// </summary>
        public bool HasCellModule => InstalledModule != null;

        /// <summary>
        /// Raised with the socket when its item becomes idle or equipped, or the socket empty.
        /// </summary>
        public event Action<CarryablesSocket> iPocketableUpdated
        {
            add
            {
                if (_forwardsItemStates == false)
                {
                    _forwardsItemStates = true;
                    OnSocketStateChanged += ForwardItemState;
                }
                _iPocketableUpdated -= value;
                _iPocketableUpdated += value;
            }
            remove => _iPocketableUpdated -= value;
        }

        private void ForwardItemState(CarryablesSocket socket, SocketState state)
        {
            if (state == SocketState.Idle || state == SocketState.Equipped || state == SocketState.Empty)
            {
                _iPocketableUpdated?.Invoke(socket);
            }
        }
    }
}
