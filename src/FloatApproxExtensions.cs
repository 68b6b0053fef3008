using UnityEngine;

/// <summary>
/// Float comparison within the engine's small tolerance.
/// </summary>
public static class FloatApproxExtensions
{
    public static bool Approx(this float value, float other)
    {
        return Mathf.Approximately(value, other);
    }
}
