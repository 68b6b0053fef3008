using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Base class for all HUD elements.
/// </summary>
public abstract partial class HUDElement : MonoBehaviour
{
    // Variables
    [Tooltip("A deactivated HUD element will stay hidden regardless of interaction mode.")]
    public bool Activated;
    /// <summary>
    /// Derived displays show and hide this element; it must be set before they use it.
    /// </summary>
    public VisualElement container;

    /// <summary>
    /// Virtual so subclasses can register in OnEnable and unregister in OnDisable, as HintDisplay
    /// does.
    /// </summary>
    public virtual void OnEnable() { }
    public virtual void OnDisable() { }

    /// <summary>
    /// Shows or hides the element's container; overrides add what else changes with it.
    /// </summary>
    public virtual void SetDisplay(bool visibility)
    {
        SetDisplay(container, visibility);
    }
}
