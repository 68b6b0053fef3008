using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Order to orbit: around Target when one is given (it becomes the NPC's target), else around
    /// the target the NPC already has. Anchor is the NPC's own ship, from which the orbit starts;
    /// the rotation range in degrees bounds where on the orbit it may fly.
    /// </summary>
    [System.Serializable]
    public class OrbitCommand : BaseCommand
    {
        [System.NonSerialized] public Transform Anchor;
        [System.NonSerialized] public OrbitObject Target;
        public float MinRotationRange;
        public float MaxRotationRange;

        public OrbitCommand(Transform anchor, OrbitObject target, float minRotationRange, float maxRotationRange)
        {
            Anchor = anchor;
            Target = target;
            MinRotationRange = minRotationRange;
            MaxRotationRange = maxRotationRange;
        }

        public OrbitCommand(Transform anchor, float minRotationRange, float maxRotationRange)
            : this(anchor, null, minRotationRange, maxRotationRange)
        {
        }
    }
}
