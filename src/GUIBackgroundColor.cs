/*
 * Disposing assigns the stored _color to GUI.backgroundColor, so a using block can end a color
 * change.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public class GUIBackgroundColor : IDisposable
{
    public Color _color;
    public Color OriginalColor;

    public void Dispose()
    {
        GUI.backgroundColor = _color;
    }
}
