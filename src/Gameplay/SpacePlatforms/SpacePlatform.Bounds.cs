using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The platform's extent, its gravity as characters feel it, and the push it passes on to
    /// what it carries.
    /// </summary>
    public partial class SpacePlatform
    {
        /// <summary>
        /// True while characters on the platform are held by its gravity: a gravity zone whose
        /// controller is on.
        /// </summary>
        public bool useGravity => IsCharacterGravityZone && _gravityControllerActive;

        /// <summary>
        /// True when the point lies within the bounds of the platform's colliders.
        /// </summary>
        public bool IsPointInPlatformBounds(Vector3 point)
        {
            Collider[] colliders = GetComponentsInChildren<Collider>();
            if (colliders.Length == 0)
            {
                return false;
            }

            Bounds bounds = colliders[0].bounds;
            for (int i = 1; i < colliders.Length; i++)
            {
                bounds.Encapsulate(colliders[i].bounds);
            }

            return bounds.Contains(point);
        }

        /// <summary>
        /// Passes an outside push on to every character and carryable on the platform.
        /// </summary>
        public void RPC_ExternalForcePush(Vector3 force)
        {
            foreach (SYSALIN.Game.Player.Player character in RegisteredCharacters)
            {
                if (character != null)
                {
                    character.ExternalForcePush(force);
                }
            }

            foreach (SYSALIN.Objects.CarryableObject carryable in RegisteredCarryables)
            {
                if (carryable != null)
                {
                    carryable.AddForce(force);
                }
            }
        }
    }
}
