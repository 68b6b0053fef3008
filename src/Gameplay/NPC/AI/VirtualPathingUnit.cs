using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A unit walking a spawn path, standing for the object it spawned.
    /// </summary>
    public class VirtualPathingUnit
    {
        public OrbitObject AUnit;

        public VirtualPathingUnit(OrbitObject unit)
        {
            AUnit = unit;
        }
    }
}
