using ToolClasses;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The scene's number helpers for NPC movement.
    /// </summary>
    public class NumberUtil : Singleton<NumberUtil>
    {
        /// <summary>
        /// Each angle brought into -limit..limit degrees, e.g. 270 into -90 with a limit of 180.
        /// </summary>
        public Vector3 Wrap(float limit, Vector3 angles)
        {
            return new Vector3(Wrap(limit, angles.x), Wrap(limit, angles.y), Wrap(limit, angles.z));
        }

        public float Wrap(float limit, float angle)
        {
            float range = limit * 2f;
            angle %= range;
            if (angle > limit)
            {
                angle -= range;
            }
            else if (angle < -limit)
            {
                angle += range;
            }
            return angle;
        }
    }
}
