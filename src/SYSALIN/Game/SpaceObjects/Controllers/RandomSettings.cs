using ToolClasses;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The scene's source of random values for NPC movement.
    /// </summary>
    public class RandomSettings : Singleton<RandomSettings>
    {
        /// <summary>
        /// A value between min and max, drawn ahead of its use (the bounds themselves included).
        /// </summary>
        public float GetFloatInAdvance(float min, float max)
        {
            return Random.Range(min, max);
        }
    }
}
