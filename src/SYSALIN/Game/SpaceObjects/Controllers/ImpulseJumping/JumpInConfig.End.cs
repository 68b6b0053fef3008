using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    public partial class JumpInConfig
    {
        /// <summary>
        /// Where the jump of the object at jumper ends: the arrival point, wherever the object is
        /// along the way.
        /// </summary>
        public Vector3 CalculateEnd(Transform jumper)
        {
            return TargetPosition;
        }
    }
}
