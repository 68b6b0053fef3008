using Unity.Mathematics;
using UnityEngine;

/// <summary>
/// Conversions from Unity.Mathematics double vectors to Unity's float vectors.
/// </summary>
public static class Double3Extensions
{
    /// <summary>
    /// The vector in single precision; each component is rounded to the nearest float.
    /// </summary>
    public static Vector3 ToVector3(this double3 v)
    {
        return new Vector3((float)v.x, (float)v.y, (float)v.z);
    }
}
