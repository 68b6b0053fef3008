using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The palette of HDR colours that swatches are rendered from, by index.
/// </summary>
public static class ColorDictionary
{
    public static readonly List<Color> ColorTable = new List<Color>();
}
