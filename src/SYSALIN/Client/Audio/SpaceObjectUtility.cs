using UnityEngine;

namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// Checks on the objects behind colliders: a collider counts as its own object or as the
    /// body it is mounted on.
    /// </summary>
    public static class SpaceObjectUtility
    {
        /// <summary>
        /// True when the collider's object, or the object of the rigidbody it is mounted on,
        /// carries the tag.
        /// </summary>
        public static bool HasComponentOrMount(Collider collider, string tag)
        {
            if (collider == null)
                return false;
            if (collider.CompareTag(tag))
                return true;
            var mount = collider.attachedRigidbody;
            return mount != null && mount.CompareTag(tag);
        }
    }
}
