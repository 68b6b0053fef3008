// Stand-in for the Debug Extension editor helper (global DebugExtension): debug shapes drawn as scene lines.
using UnityEngine;

/// <summary>
/// Draws debug shapes through Debug.DrawLine; nothing is rendered here.
/// </summary>
public static class DebugExtension
{
    /// <summary>
    /// A point drawn as three crossing lines of length <paramref name="pointScale"/>.
    /// </summary>
    public static void DebugPoint(Vector3 position, Color? color = null, float pointScale = 1f, float duration = 0f, bool depthTest = true)
    {
        var c = color ?? Color.white;
        var half = pointScale * 0.5f;
        Debug.DrawLine(position - Vector3.up * half, position + Vector3.up * half, c, duration, depthTest);
        Debug.DrawLine(position - Vector3.right * half, position + Vector3.right * half, c, duration, depthTest);
        Debug.DrawLine(position - Vector3.forward * half, position + Vector3.forward * half, c, duration, depthTest);
    }
}
