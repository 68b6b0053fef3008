/*
 * Disposing assigns _prevColor to Gizmos.color when a using block ends.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public class GizmoColor : IDisposable
{
    public Color _prevColor;

    public void Dispose()
    {
        Gizmos.color = _prevColor;
    }
}
