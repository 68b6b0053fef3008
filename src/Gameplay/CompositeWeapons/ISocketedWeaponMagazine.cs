/*
 * Describes a weapon magazine built from carryable sockets. It has a socket list, events for a
 * payload going into or out of a socket, and a general update event, which OnValueChanged forwards
 * to.
 */
using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;

namespace Gameplay.CompositeWeapons
{
    public partial interface ISocketedWeaponMagazine
    {
        public List<SocketCallbackProxy> Sockets { get; }
        public event System.Action OnMagazineUpdate;
        public event System.Action<CarryablesSocket, ResourceContainer> OnSocketPayloadInserted;
        public event System.Action<CarryablesSocket> OnSocketPayloadRemoved;

        /// <summary>
        /// Raised when what the magazine holds changes: the magazine's update notice.
        /// </summary>
        public event System.Action OnValueChanged
        {
            // Handlers added here land on OnMagazineUpdate, so both event names reach the same
            // listeners.
            add => OnMagazineUpdate += value;
            remove => OnMagazineUpdate -= value;
        }

        /// <summary>
        /// Builds a new array on each read, so edits to it leave the list alone; a null list gives
        /// an empty array.
        /// </summary>
        public SocketCallbackProxy[] sockets => Sockets != null ? Sockets.ToArray() : new SocketCallbackProxy[0];
    }
}
