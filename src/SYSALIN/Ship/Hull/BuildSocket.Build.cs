using System;
using Gameplay.Carryables;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Player.Interactions.Build;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    public partial class BuildSocket
    {
        private const char CodeSeparator = '|';

        [SerializeField]
        public BuildMode BuildMode;

        /// <summary>
        /// The owner kind and ids of the hull the socket belongs to, as build streams name it.
        /// </summary>
        [SerializeField]
        public PlayerType HullPlayerType;

        [SerializeField]
        public string ModuleId;

        [SerializeField]
        public string HullId;

        /// <summary>
        /// The socket's place among its ship's sockets.
        /// </summary>
        [SerializeField]
        public int TraitIndexInShip;

        /// <summary>
        /// The build socket on the other side of the module, if any; it follows this socket's state
        /// while something is built.
        /// </summary>
        [SerializeField]
        public BuildSocket AssociatedBuildSocket;

        /// <summary>
        /// The socket's state; setting it tells the state listeners.
        /// </summary>
        public SocketState State
        {
            get => CurrentState;
            set => SetState(value);
        }

        /// <summary>
        /// The construction running on this socket, or null.
        /// </summary>
        public ConstructionProcess ConstructionProcess
        {
            get
            {
                BuildProcessController controller = BuildProcessController.Instance;
                if (controller == null)
                {
                    return null;
                }

                return controller._buildProcesses.Find(p => p is ConstructionProcess && ReferenceEquals(p.Socket, this)) as ConstructionProcess;
            }
        }

        /// <summary>
        /// Gives the associated build socket the state; false when there is none.
        /// </summary>
        public bool TrySetAssociatedBuildSocketState(SocketState state)
        {
            if (AssociatedBuildSocket == null || ReferenceEquals(AssociatedBuildSocket, this))
            {
                return false;
            }

            AssociatedBuildSocket.State = state;
            return true;
        }

        /// <summary>
        /// The code a stream carries for the socket: its hull's owner kind and ids and its build
        /// mode. The socket joins its <see cref="Hull"/>, where the reader finds it again.
        /// </summary>
        public string Serialize()
        {
            Hull.GetOrCreateFromID(HullPlayerType, HullId).SetSocket(BuildMode, this);
            return string.Join(CodeSeparator.ToString(), (int)HullPlayerType, ModuleId ?? string.Empty, HullId ?? string.Empty, (int)BuildMode);
        }

        public static void ParseFromCode(string code, out PlayerType playerType, out string moduleId, out string hullId, out BuildMode buildMode)
        {
            string[] parts = (code ?? string.Empty).Split(CodeSeparator);
            if (parts.Length != 4 || !int.TryParse(parts[0], out int type) || !int.TryParse(parts[3], out int mode))
            {
                throw new FormatException($"Not a build socket code: {code}");
            }

            playerType = (PlayerType)type;
            moduleId = parts[1];
            hullId = parts[2];
            buildMode = (BuildMode)mode;
        }
    }
}
