using UnityEngine;

namespace SYSALIN.Effects.Other
{
    /// <summary>
    /// The hover effect shown as a ship moves; switched off on a platform's simulation copy.
    /// </summary>
    public class MoveFromHoverEffect : MonoBehaviour
    {
    }
}
