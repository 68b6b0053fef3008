using System;
using System.Collections.Generic;
using Gameplay.Carryables;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    public partial class SocketCallbackProxy
    {
        /// <summary>
        /// The socket's game object; the proxy has none without a socket.
        /// </summary>
        public GameObject gameObject => LinkedSocket;

        public string name => socket != null ? socket.name : string.Empty;

        /// <summary>
        /// The name of the carryable the socket holds, empty when it holds none.
        /// </summary>
        public string FullName => LoadedCarryable != null ? LoadedCarryable.name : string.Empty;

        /// <summary>
        /// The weapon's socket container this socket belongs to.
        /// </summary>
        public CompositeWeaponModule.SocketContainer rootContainer =>
            socket != null && socket.GetComponentInParent<CompositeWeaponModule>() != null
                ? socket.GetComponentInParent<CompositeWeaponModule>().socketContainer
                : null;

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// Puts a copy of the carryable into the socket and returns it.
        /// </summary>
        public Carryable Load(Component carryable)
        {
            if (socket == null || carryable == null)
            {
                return null;
            }
            var copy = UnityEngine.Object.Instantiate(carryable.gameObject, socket.transform);
            var loaded = copy.GetComponent<Carryable>();
            var payload = copy.GetComponent<SYSALIN.Objects.CarryableObject>();
            if (payload != null)
            {
                socket.InsertImmediate(payload, true);
            }
            return loaded;
        }

        public static bool operator !(SocketCallbackProxy proxy) => proxy == null || proxy.socket == null;
    }

    /// <summary>
    /// The sockets a container resolves, found by the build socket on them.
    /// </summary>
    public class SocketList : List<SocketCallbackProxy>
    {
        /// <summary>
        /// The build socket of the first socket that matches, or null.
        /// </summary>
        public new BuildSocket Find(Predicate<SocketCallbackProxy> match)
        {
            var found = base.Find(match);
            return found != null ? found.GetComponent<BuildSocket>() : null;
        }

        /// <summary>
        /// The index of the socket that carries this build socket; -1 when none does.
        /// </summary>
        public int IndexOf(BuildSocket buildSocket) =>
            buildSocket == null ? -1 : FindIndex(p => p.GetComponent<BuildSocket>() == buildSocket);
    }
}
