using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using SYSALIN.Client.Ship;
using Gameplay.Carryables;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Controller that houses information about Sockets to output all of it in the Inspector
    /// Allows us to spawn modules at a Socket and equip them to their Carryables
    /// </summary>
    public partial class BuildSocketController : MonoBehaviour
    {
        public PlayerShip _playerShip;

        public System.Collections.Generic.List<SYSALIN.Ship.Hull.BuildSocket> Sockets;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Without a player ship, no socket gets a listener.
            if (_playerShip == null)
            {
                return;
            }
            StartCore();
            // This handler does nothing, so NotifyCarryableState has no effect as written.
            Action<SYSALIN.Ship.Hull.CarryablesSocket, SocketState> onCarryableStateChanged = (carryablesSocket, state) => { };
            BuildSocketController refToBSC = this;
            foreach (var socket in Sockets)
            {
                // Each SocketState maps to its own handler, and an unknown state throws.
                socket.iPocketableUpdated += (item) =>
                {
                    switch (item.SocketState)
                    {
                        case SocketState.Idle:
                            refToBSC.OnSocketItemIdle(item);
                            break;
                        case SocketState.Equipped:
                            refToBSC.OnSocketItemEquipped(item);
                            break;
                        case SocketState.Empty:
                            refToBSC.OnSocketEmpty(item);
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                };
                NotifyCarryableState(socket);
            }

            void NotifyCarryableState(SYSALIN.Ship.Hull.BuildSocket socket)
            {
                if (socket.CarryablesSocket == null)
                    return;
                onCarryableStateChanged(socket.CarryablesSocket, socket.CarryablesSocket.CurrentState);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeSockets()
        {
        }
        
        /// <summary>
        /// Used to get spawned Socket game objects from module
        /// </summary>
        /// <param name="module">
        /// CellModule we want to find the corresponding Socket game object for
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SYSALIN.Ship.Hull.BuildSocket GetSocketForModule(SYSALIN.Ship.Modules.CellModule module)
        {
            // Returns the first socket of a matching type, or null when none matches.
            return Sockets.Find(socket => socket.socketType == module.SocketType);
        }
    }
}
