using SYSALIN.Ship;
using UnityEngine;

namespace SYSALIN.Network
{
    /// <summary>
    /// The ship's environmental objects leaving it, coming back and moving between maintenance
    /// cells, for status events that watch objects of one kind.
    /// </summary>
    public partial class ModelEventBus
    {
        public Channel<IEnvironmentalObject, Vector3> _objectEjected;

        /// <summary>
        /// An object thrown out of the ship, with the velocity it was ejected with. Made on first
        /// use, since the constructor makes only the one-argument channels.
        /// </summary>
        public Channel<IEnvironmentalObject, Vector3> ObjectEjected =>
            _objectEjected ??= new Channel<IEnvironmentalObject, Vector3>(this);

        /// <summary>
        /// An object that was outside and is back aboard.
        /// </summary>
        public Channel<IEnvironmentalObject> ObjectReturned;

        /// <summary>
        /// An object that moved into another maintenance cell of the ship.
        /// </summary>
        public Channel<IEnvironmentalObject> ObjectChangedMaintenanceCell;
    }
}
