using System;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// A room of the ship that the void jump affects: while overridden (in a sector) the room keeps its normal state instead of the void's.
    /// </summary>
    public class VoidJumpRoom : MonoBehaviour
    {
        public bool IsOverridden { get; private set; }

        public event Action<bool> OverrideChanged;

        public void Override(bool isOverridden)
        {
            if (IsOverridden == isOverridden)
            {
                return;
            }

            IsOverridden = isOverridden;
            OverrideChanged?.Invoke(isOverridden);
        }
    }
}
