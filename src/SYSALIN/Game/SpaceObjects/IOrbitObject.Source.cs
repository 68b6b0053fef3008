using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// What an orbit object was made as, for the objectives that match it.
    /// </summary>
    public partial interface IOrbitObject
    {
        /// <summary>
        /// The ship data of a craft; null for an object that is no craft.
        /// </summary>
        public CsShipData Source => (this as SpaceCraft)?.Source;

        /// <summary>
        /// The object's entity type; null until set.
        /// </summary>
        public CsEntityType EntityType => (this as OrbitObject)?.EntityType;
    }
}
