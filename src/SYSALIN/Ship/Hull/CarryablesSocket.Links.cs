using System;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// What an attractor and the ammunition displays know of a socket: whether an attracted
    /// object is bound for it, and the kind of ammunition it takes.
    /// </summary>
    public partial class CarryablesSocket
    {
        /// <summary>
        /// Free while nothing is bound for the socket, Linked while an attracted object flies to
        /// it, Inserted once the object sits in it.
        /// </summary>
        public enum SocketLinkState : byte
        {
            Free,
            Linked,
            Inserted
        }

        /// <summary>
        /// The kind of ammunition a magazine socket takes.
        /// </summary>
        public enum TYPE : byte
        {
            BULLET,
            BATTERY
        }

        [NonSerialized] public SocketLinkState LinkState;

        public TYPE type;
    }
}
