using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The threat an NPC poses: the object it now targets.
    /// </summary>
    public class Threat
    {
        public readonly OrbitObject Owner;
        public OrbitObject Target;

        public Threat(OrbitObject owner)
        {
            Owner = owner;
        }

        public void TargetThreat(OrbitObject target)
        {
            Target = target;
        }
    }
}
