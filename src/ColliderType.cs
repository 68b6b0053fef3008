/// <summary>
/// The type of collider.
/// Null means no collider.
/// </summary>
public enum ColliderType
{
    /// <summary>
    /// Zero is Null, so a default value means that no collider is set.
    /// </summary>
    Null = 0,
    Box = 1,
    Sphere = 2,
    Capsule = 3,
    Mesh = 4,

    /// <summary>
    /// An axis-aligned box: the name the atmosphere rooms give a box collider.
    /// </summary>
    AABB = Box
}
