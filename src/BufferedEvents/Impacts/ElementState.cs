/// <summary>
/// The animation state of an element's style properties: while Animating its classes hold the
/// properties still; back in Normal the stylesheet's transitions run.
/// </summary>
public enum ElementState
{
    Normal,
    Animating
}
