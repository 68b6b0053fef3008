/*
 * Disposing assigns the stored _color to GUI.contentColor when a using block ends.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public class GUIContentColor : IDisposable
{
    public Color _color;

    public void Dispose()
    {
        GUI.contentColor = _color;
    }
}
