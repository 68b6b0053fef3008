using UnityEngine;

/// <summary>
/// Copies of a vector with one component replaced.
/// </summary>
public static partial class Vector3Extensions
{
    public static Vector3 WithX(this Vector3 vector, float x)
    {
        return new Vector3(x, vector.y, vector.z);
    }
}
