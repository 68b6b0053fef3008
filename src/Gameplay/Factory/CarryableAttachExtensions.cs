using SYSALIN.Objects;
using UnityEngine;

namespace Gameplay.Factory
{
    /// <summary>
    /// Putting a loose carryable back where it belongs once something has let go of it.
    /// </summary>
    public static class CarryableAttachExtensions
    {
        /// <summary>
        /// Attaches the object's carryable to the platform that holds it now, as a free carryable
        /// is; an object without a carryable is left as it is.
        /// </summary>
        public static void Attach(this GameObject gameObject)
        {
            if (gameObject != null && gameObject.TryGetComponent(out CarryableObject carryable))
            {
                carryable.UpdateParenting();
            }
        }
    }
}
