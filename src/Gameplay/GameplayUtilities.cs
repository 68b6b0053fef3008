using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Shared gameplay values: the frame time that gameplay steps by, and the loft object that
    /// space rifts must leave alone.
    /// </summary>
    public static class GameplayUtilities
    {
        /// <summary>
        /// The object that carries the loft; rifts pass it by. Null until the loft registers it.
        /// </summary>
        public static GameObject LoftObject { get; set; }

        /// <summary>
        /// Seconds that this step of gameplay covers: the engine gives the fixed step inside
        /// FixedUpdate and the frame time elsewhere.
        /// </summary>
        public static float DeltaTime()
        {
            return Time.deltaTime;
        }
    }
}
