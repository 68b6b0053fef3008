using System.Collections.Generic;

/// <summary>
/// Turning a HUD element on and off: who holds it active, what it starts as, and its visibility.
/// </summary>
public abstract partial class HUDElement
{
    /// <summary>
    /// Whatever holds the element active; it is only turned off while nothing does.
    /// </summary>
    public readonly List<object> activators = new List<object>();

    /// <summary>
    /// The activation the element returns to when the HUD goes.
    /// </summary>
    public HUDElementActivator defaultActivator = new HUDElementActivator();

    /// <summary>
    /// Activates or deactivates the element and shows or hides it to match.
    /// </summary>
    public void SetActive(bool active)
    {
        Activated = active;
        SetDisplay(active);
    }

    /// <summary>
    /// Shows or hides the element; a deactivated element stays hidden.
    /// </summary>
    public void Visibility(bool visible)
    {
        SetDisplay(visible && Activated);
    }
}

/// <summary>
/// An activation state of a HUD element.
/// </summary>
[System.Serializable]
public class HUDElementActivator
{
    public bool activated = true;
}
