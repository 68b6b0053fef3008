using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// What a shot is aimed at: the target object, and where it was when the shot was asked for.
    /// </summary>
    public class TargetData
    {
        public readonly OrbitObject Target;
        public readonly Vector3 Position;

        public TargetData(OrbitObject target)
        {
            Target = target;
            Position = target != null ? target.Position : Vector3.zero;
        }

        public bool HasTarget => Target != null;
    }
}
