using UnityEngine;

/// <summary>
/// Values the fabricator uses everywhere, and small conversions shared by the game's code.
/// </summary>
public static partial class Globals
{
    /// <summary>
    /// The alloy an item gives back when its own recycle value is not known.
    /// </summary>
    public static int _defaultRecycleValue = 1;

    /// <summary>
    /// The x and y of a vector, dropping z (a camera-space vector becomes its screen direction).
    /// </summary>
    public static Vector2 ToVector2(Vector3 vector)
    {
        return new Vector2(vector.x, vector.y);
    }
}
