using Unity.Mathematics;
using UnityEngine;

/// <summary>
/// Engine vectors as the math library's floating-point vectors.
/// </summary>
public static class VectorConversionExtensions
{
    public static float3 ToFloatingPointVec3(this Vector3 vector)
    {
        return new float3(vector.x, vector.y, vector.z);
    }
}
