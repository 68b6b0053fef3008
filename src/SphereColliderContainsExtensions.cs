using UnityEngine;

/// <summary>
/// Whether a point lies inside a sphere collider, by the sphere's own geometry.
/// </summary>
public static class SphereColliderContainsExtensions
{
    /// <summary>
    /// True when the world point is within the collider's sphere (its center and radius taken
    /// through the transform's position and largest scale).
    /// </summary>
    public static bool Contains(this SphereCollider sphere, Vector3 worldPoint)
    {
        Transform t = sphere.transform;
        Vector3 scale = t.lossyScale;
        float radius = sphere.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
        return (t.TransformPoint(sphere.center) - worldPoint).sqrMagnitude <= radius * radius;
    }
}
