using UnityEngine;

namespace Code.Utilities
{
    /// <summary>
    /// Helpers for making rotations.
    /// </summary>
    public static class QuaternionUtils
    {
        /// <summary>
        /// A uniformly random rotation.
        /// </summary>
        public static void CreateRandomRotation(out Quaternion rotation)
        {
            rotation = Random.rotationUniform;
        }
    }
}
