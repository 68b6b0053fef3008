using UnityEngine;

/// <summary> Defines custom gizmo image options.</summary>
public enum GizmoTexture
{
    /// <summary>
    /// Names the gizmo images that can be drawn.
    /// </summary>
    VOID_OF_SPACE,
    ATMOSPHERE_ROOM
}
