using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    public partial class CellModule
    {
        /// <summary>
        /// The module's first socket; null for a module without sockets.
        /// </summary>
        public CarryablesSocket socket =>
            SocketProvider != null && CarryablesSockets != null && CarryablesSockets.Count > 0 ? CarryablesSockets[0] : null;

        public bool IsSocketed => socket != null;
    }
}
