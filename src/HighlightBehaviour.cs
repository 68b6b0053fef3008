using UnityEngine;

/// <summary>
/// Highlight of an orbit object on screen, in one of a few colors; missions switch their
/// targets' highlight to yellow (cyan on bright ice).
/// </summary>
public class HighlightBehaviour : MonoBehaviour
{
    public enum HighlightColor
    {
        none,
        yellow,
        cyan
    }

    public HighlightColor highlightColor;
}
