using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// A mine that locks onto the object that comes near it.
    /// </summary>
    public interface IProximityMine
    {
        /// <summary>
        /// The object the mine has locked onto, or null.
        /// </summary>
        OrbitObject AttachedObject { get; }
    }
}
