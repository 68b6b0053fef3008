using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Manipulator for the radial menu
/// </summary>
public class RadialOptionManipulator : Manipulator
{
    public bool Enabled = false;

    /// <summary>
    /// No event callbacks are registered; the owner drives highlight and active state directly.
    /// </summary>
    public override void RegisterCallbacksOnTarget() { }

    public override void UnregisterCallbacksFromTarget() { }

    /// <summary>
    /// Highlights or unhighlights the option
    /// </summary>
    public void Highlight(bool state)
    {
        // StyleKeyword.Null clears the inline size so the stylesheet value applies again.
        target.style.fontSize = state ? new StyleLength(48) : new StyleLength(StyleKeyword.Null);
    }

    /// <summary>
    /// Sets the active state of the element
    /// </summary>
    public void SetActive(bool active)
    {
        this.Enabled = active;
        // Inactive options are skipped by picking, so they receive no pointer events.
        target.pickingMode = active ? PickingMode.Position : PickingMode.Ignore;
    }
}
