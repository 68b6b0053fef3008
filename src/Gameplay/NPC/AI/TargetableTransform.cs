using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Marks an object that abilities may target, while it is switched on.
    /// </summary>
    public class TargetableTransform : MonoBehaviour
    {
        public bool Targetable = true;

        public bool IsTargetable() => Targetable && isActiveAndEnabled;
    }
}
