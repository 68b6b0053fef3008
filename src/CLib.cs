using UnityEngine;

/// <summary>
/// Small effects played on characters.
/// </summary>
public static class CLib
{
    /// <summary>
    /// Where the last small effect was played.
    /// </summary>
    public static Vector3 LastEffectPosition;

    public static void ApplyEffectsSmall(Transform target)
    {
        if (target != null)
        {
            LastEffectPosition = target.position;
        }
    }
}
