using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A magazine that can sit in a weapon's socket as a carried item.
    /// </summary>
    public abstract class Magazine : MonoBehaviour
    {
    }
}
