using Unity.Mathematics;
using UnityEngine;

/// <summary>
/// Engine vectors as the math library's floating-point vectors, and world points on the screen.
/// </summary>
public static class VectorConversionExtensions
{
    public static float3 ToFloatingPointVec3(this Vector3 vector)
    {
        return new float3(vector.x, vector.y, vector.z);
    }

    /// <summary>
    /// Where the world point shows on the screen of the main camera, in pixels; zero without a
    /// main camera.
    /// </summary>
    public static Vector2 ToScreenPosition(this Vector3 worldPoint)
    {
        Camera camera = Camera.main;
        return camera != null ? (Vector2)camera.WorldToScreenPoint(worldPoint) : Vector2.zero;
    }
}
