using UnityEngine;

/// <summary>
/// Whether a position came out of a calculation as a real point.
/// </summary>
public static class Vector3Calculated
{
    /// <summary>
    /// True when every coordinate is a finite number (no NaN or infinity).
    /// </summary>
    public static bool IsCalculated(this Vector3 position)
    {
        return !float.IsNaN(position.x) && !float.IsNaN(position.y) && !float.IsNaN(position.z)
            && !float.IsInfinity(position.x) && !float.IsInfinity(position.y) && !float.IsInfinity(position.z);
    }
}
