using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects
{
    public partial interface IDrone
    {
        /// <summary>
        /// The archetype the drone was spawned from: its orbit object's archetype, else none.
        /// </summary>
        AbstractCloneStarObject DesignationArchetype => (this as OrbitObject)?.CsArchetype;
    }
}
