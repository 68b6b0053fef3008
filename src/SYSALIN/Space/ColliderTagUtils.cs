using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Tags each untagged collider's object with the name of its collider type (Box, Sphere,
    /// Capsule, Mesh), so the type can be read from the tag.
    /// </summary>
    public static class ColliderTagUtils
    {
        public const string Untagged = "Untagged";

        public static void AddMissingTypeTags(Transform root)
        {
            foreach (var collider in root.GetComponentsInChildren<Collider>(true))
            {
                if (!string.IsNullOrEmpty(collider.tag) && collider.tag != Untagged)
                {
                    continue;
                }

                var type = GetColliderType(collider);
                if (type != ColliderType.Null)
                {
                    // Box is spelled out: the enum also names it AABB.
                    collider.tag = type == ColliderType.Box ? "Box" : type.ToString();
                }
            }
        }

        public static ColliderType GetColliderType(Collider collider)
        {
            switch (collider)
            {
                case BoxCollider _: return ColliderType.Box;
                case SphereCollider _: return ColliderType.Sphere;
                case CapsuleCollider _: return ColliderType.Capsule;
                case MeshCollider _: return ColliderType.Mesh;
                default: return ColliderType.Null;
            }
        }
    }
}
