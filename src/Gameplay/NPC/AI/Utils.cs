using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Small random-direction helpers for the NPC movement actions.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// A random direction of length 1 in the horizontal (XZ) plane.
        /// </summary>
        public static Vector3 RandomPointOnXZ()
        {
            float angle = Random.Range(0f, 2f * Mathf.PI);
            return new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle));
        }
    }
}
