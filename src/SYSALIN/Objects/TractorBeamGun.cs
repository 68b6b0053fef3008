using System;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// A crew tool that holds carryables at a distance; it hears when a carryable it held lets
    /// go.
    /// </summary>
    public class TractorBeamGun : MonoBehaviour
    {
        public event Action CarryableReleased;

        public void OnCarryableReleased()
        {
            CarryableReleased?.Invoke();
        }
    }
}
