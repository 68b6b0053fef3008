using UnityEngine;

namespace Gameplay.Tags
{
    /// <summary>
    /// Marks a carryable object as one that objectives may target.
    /// </summary>
    public class TargetableCarryableObject : MonoBehaviour
    {
    }
}
