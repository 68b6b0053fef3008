/*
 * Gives the local player a body center and accessors that fetch a component from the character or
 * add one to its root when none exists.
 */
using UnityEngine;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        [SerializeField] public Transform center;

        /// <summary>
        /// The middle of the character's body; its root when none is set.
        /// </summary>
        public Transform Center => center != null ? center : transform;

        public PlayerCharacterImpact PlayerCharacterImpact => GetOrAdd<PlayerCharacterImpact>();

        public FirstPersonHandsPlayer FirstPersonHandsPlayer => GetOrAdd<FirstPersonHandsPlayer>();

        public T GetOrAdd<T>() where T : Component
        {
            // Searches the root and its active children, so a component added on the root here is
            // found by later calls rather than added again.
            var component = GetComponentInChildren<T>();
            if (component == null)
                component = gameObject.AddComponent<T>();
            return component;
        }
    }
}
