using SYSALIN.Game.SpaceObjects.Controllers;

namespace SYSALIN.Space
{
    /// <summary>
    /// What steers an NPC orbit object.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// The mover that steers this object to its commands; null on objects nothing steers.
        /// </summary>
        public NpcShipMover Driver => GetComponent<NpcShipMover>();
    }
}
