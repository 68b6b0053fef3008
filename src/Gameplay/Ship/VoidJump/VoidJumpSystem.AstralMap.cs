using System;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The void drive as the astral map terminal drives it: its warp effect, whether the map locks
    /// its activation, and the notice that the drive overheated into the void.
    /// </summary>
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// The drive's warp effect; turned off when the map terminal loses power.
        /// </summary>
        public VoidJumpWarper _warper;

        /// <summary>
        /// While set, the drive cannot be activated from the map.
        /// </summary>
        [NonSerialized]
        public bool LockedActivation;

        /// <summary>
        /// Raised when the drive has overheated into the void, i.e. the ship entered the void.
        /// </summary>
        public event Action OnOverheated
        {
            add => OnVoidEntered += value;
            remove => OnVoidEntered -= value;
        }
    }

    /// <summary>
    /// The void drive's warp effect object.
    /// </summary>
    public class VoidJumpWarper : MonoBehaviour
    {
        public void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
