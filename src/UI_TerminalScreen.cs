using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// The root of a terminal's UI, holding where the terminal's screen stands on the display.
/// </summary>
public class UI_TerminalScreen : VisualElement
{
    /// <summary>
    /// The terminal screen's rectangle in screen pixels.
    /// </summary>
    public Rect screenCoords;
}
