using UnityEngine;

namespace Gameplay.Tags
{
    /// <summary>
    /// Marks an object as in a safe state (out of combat) while Safe is set.
    /// </summary>
    public class SafeState : MonoBehaviour
    {
        public bool Safe;
    }

    /// <summary>
    /// Safe-state checks that read a missing state as not safe.
    /// </summary>
    public static class SafeStateExtensions
    {
        public static bool IsSafe(this SafeState state) => state != null && state.Safe;
    }
}
