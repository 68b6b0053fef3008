using UnityEngine;

/// <summary>
/// Small geometry helpers shared by the gravity zones.
/// </summary>
public static class CommonFunctions
{
    /// <summary>
    /// The direction from a point on a surface to a marker, normalized (zero when they coincide).
    /// </summary>
    public static Vector3 CalculateDirectionToMarkerFromSurface(Vector3 surfacePosition, Vector3 markerPosition)
    {
        return (markerPosition - surfacePosition).normalized;
    }
}
