using System.Collections.Generic;
using System.Linq;
using Gameplay.Carryables;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The ship's sockets as loading a ship fills them: the build sockets' shelf, the core system
    /// sockets, the sockets that take embeddable resources, and putting a loaded payload into the
    /// socket picked by index; and the states the sockets report.
    /// </summary>
    public partial class BuildSocketController
    {
        /// <summary>
        /// The shelf of the fixed build sockets found on the ship.
        /// </summary>
        public CarryablesSocketShelf BuildSockets = new CarryablesSocketShelf();

        /// <summary>
        /// The socket id a loaded payload goes to; -1 when none is picked.
        /// </summary>
        public int OverrideIndex = -1;

        /// <summary>
        /// The position in the loadout of the socket a loaded payload goes to; -1 when none.
        /// </summary>
        public int PayloadSocket = -1;

        /// <summary>
        /// Payloads loaded before the ship could take them, by socket.
        /// </summary>
        public readonly Dictionary<CarryablesSocket, CarryablePayload> PendingPayloads = new Dictionary<CarryablesSocket, CarryablePayload>();

        /// <summary>
        /// The last item each socket state was reported with.
        /// </summary>
        public readonly Dictionary<SocketState, object> LastItemInState = new Dictionary<SocketState, object>();

        public readonly Dictionary<int, CarryablesSocket> _socketsById = new Dictionary<int, CarryablesSocket>();

        public List<CarryablesSocket> CoreSystemSockets => CarryablesSocket.GetCarryablesFixedSockets(gameObject);

        /// <summary>
        /// The build sockets, which take embeddable resources.
        /// </summary>
        public IEnumerable<CarryablesSocket> EmbeddableResources => (Sockets ?? new List<BuildSocket>()).Cast<CarryablesSocket>();

        /// <summary>
        /// Puts the payload into the socket picked by OverrideIndex (a socket id) or else by
        /// PayloadSocket (a position among the build sockets); it waits in PendingPayloads when
        /// the controller is on no ship.
        /// </summary>
        public void SetPayloadToSocket(CarryablePayload payload)
        {
            if (payload == null)
            {
                return;
            }
            CarryablesSocket socket = null;
            if (OverrideIndex >= 0)
            {
                socket = FindSocket(OverrideIndex);
            }
            if (socket == null && Sockets != null && PayloadSocket >= 0 && PayloadSocket < Sockets.Count)
            {
                socket = Sockets[PayloadSocket];
            }
            if (socket == null)
            {
                return;
            }
            var ship = GetComponentInParent<PlayerControlledShip>();
            if (ship != null)
            {
                ship.AddPayloadToSocket(payload, socket);
            }
            else
            {
                PendingPayloads[socket] = payload;
            }
        }

        /// <summary>
        /// Indexes every socket of the ship by its id again and clears the picked indices.
        /// </summary>
        public void UpdateSocketIndexFromResources()
        {
            _socketsById.Clear();
            foreach (var socket in EmbeddableResources.Concat(CoreSystemSockets))
            {
                if (socket != null)
                {
                    _socketsById[socket.ReferenceId] = socket;
                }
            }
            OverrideIndex = -1;
            PayloadSocket = -1;
        }

        public CarryablesSocket FindSocket(int referenceId)
        {
            if (_socketsById.Count == 0)
            {
                UpdateSocketIndexFromResources();
            }
            return _socketsById.TryGetValue(referenceId, out var socket) ? socket : null;
        }

        /// <summary>
        /// Start-up: index the sockets.
        /// </summary>
        public void StartCore()
        {
            UpdateSocketIndexFromResources();
        }

        /// <summary>
        /// A socket reported its item idle.
        /// </summary>
        public void OnSocketItemIdle(object item)
        {
            LastItemInState[SocketState.Idle] = item;
        }

        /// <summary>
        /// A socket reported its item equipped.
        /// </summary>
        public void OnSocketItemEquipped(object item)
        {
            LastItemInState[SocketState.Equipped] = item;
        }

        /// <summary>
        /// A socket reported itself empty.
        /// </summary>
        public void OnSocketEmpty(object item)
        {
            LastItemInState[SocketState.Empty] = item;
        }
    }
}
