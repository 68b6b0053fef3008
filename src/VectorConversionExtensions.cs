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
    /// Where the world point shows on the screen of the main camera, in pixels with y counted down
    /// from the top as UI layouts count it; zero without a main camera.
    /// </summary>
    public static Vector2 ToScreenPosition(this Vector3 worldPoint)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            return Vector2.zero;
        }
        Vector3 screen = camera.WorldToScreenPoint(worldPoint);
        return new Vector2(screen.x, Screen.height - screen.y);
    }
}
