using UnityEngine;

/// <summary>
/// Shows a carryable and its children as under construction while a fabricator makes or recycles
/// it, and gives them their standard look and collisions back once it is whole.
/// </summary>
public class CarryableChildrenConstructionMaterialHandler : MonoBehaviour
{
    public bool isCarryableConstructionComplete;
    public bool isFabricating;
    public Color constructionColor;
    public bool usesPassThroughRenderSettings = true;
    public bool navBlockerEnabled;

    /// <summary>
    /// Starts the fabricate (or, when not fabricating, recycle) look in that color.
    /// </summary>
    public void OnFabricate(bool fabricating, Color color)
    {
        isFabricating = fabricating;
        constructionColor = color;
        usesPassThroughRenderSettings = true;
    }

    public void ChangePassThroughRenderSettingsToStandard()
    {
        usesPassThroughRenderSettings = false;
    }

    /// <summary>
    /// Turns the colliders of the carryable and its children back on, and its nav blocker.
    /// </summary>
    public void EnableCollisionsAndNavBlocker()
    {
        foreach (var childCollider in GetComponentsInChildren<Collider>(true))
            childCollider.enabled = true;
        navBlockerEnabled = true;
    }
}
