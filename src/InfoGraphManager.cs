using SYSALIN.Space;

/// <summary>
/// Reads the numbers the HUD graphs show off the objects they follow.
/// </summary>
public static partial class InfoGraphManager
{
    /// <summary>
    /// The most hit points the object can have; 0 without an object.
    /// </summary>
    public static float OrbitObjectMaxHP(OrbitObject orbitObject)
    {
        return orbitObject != null ? orbitObject.MaxHitPointsValue : 0f;
    }

    /// <summary>
    /// The hit points the object has left; 0 without an object.
    /// </summary>
    public static float OrbitObjectCurrentHP(OrbitObject orbitObject)
    {
        return orbitObject != null ? orbitObject.HitPoints : 0f;
    }
}
