using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// Switches collisions between a platform's colliders and the colliders of other objects it
    /// meets, and remembers the pairs so they can be put back.
    /// </summary>
    public class PlatformCollisionHandler
    {
        private readonly List<(Collider own, Collider other)> _pairs = new List<(Collider, Collider)>();

        /// <summary>
        /// Raised with the pair and whether they now collide.
        /// </summary>
        public event Action<Collider, Collider, bool> CollisionToggled;

        /// <summary>
        /// Lets the two colliders collide or not, and remembers the pair.
        /// </summary>
        public void ToggleCollisionBetween(Collider own, Collider other, bool collide)
        {
            if (own == null || other == null)
            {
                return;
            }

            Physics.IgnoreCollision(own, other, !collide);
            if (!_pairs.Contains((own, other)))
            {
                _pairs.Add((own, other));
            }

            CollisionToggled?.Invoke(own, other, collide);
        }

        /// <summary>
        /// Lets the collider collide or not with every other collider met so far.
        /// </summary>
        public void SetCollision(Collider own, bool collide)
        {
            foreach ((Collider pairOwn, Collider other) in _pairs.ToArray())
            {
                if (pairOwn == own)
                {
                    ToggleCollisionBetween(own, other, collide);
                }
            }
        }

        /// <summary>
        /// Puts every remembered pair back to colliding and forgets them.
        /// </summary>
        public void ClearOtherColliders()
        {
            foreach ((Collider own, Collider other) in _pairs)
            {
                if (own != null && other != null)
                {
                    Physics.IgnoreCollision(own, other, false);
                }
            }

            _pairs.Clear();
        }

        public void ClearCollisionListeners()
        {
            CollisionToggled = null;
        }
    }
}
