using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class DataPathCalculatorToTarget
    {
        /// <summary>
        /// The object the path leads to; null for a path to a bare point.
        /// </summary>
        public OrbitObject _orbitObject;
    }
}
