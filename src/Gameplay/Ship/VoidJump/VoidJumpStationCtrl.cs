using System;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// A void jump station on the ship: while overridden (in a sector) it is taken over by the jump system and does not take crew input.
    /// </summary>
    public class VoidJumpStationCtrl : MonoBehaviour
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
