using UnityEngine;

/// <summary>
/// An alert about a hit on the ship's hull, set up step by step and handed to the alert manager.
/// </summary>
public class HullHitAlert
{
    /// <summary>
    /// How alarming the alert looks.
    /// </summary>
    public enum VisualLevel
    {
        Danger
    }

    public float AlertDuration { get; private set; }

    /// <summary>
    /// True when only this machine shows the alert.
    /// </summary>
    public bool IsLocalAlert { get; private set; }

    public VisualLevel BaseVisualLevel { get; private set; }

    /// <summary>
    /// The flashing HUD effect shown with the alert; null for none.
    /// </summary>
    public GameObject FlashyHudAlert { get; private set; }

    public HullHitAlert SetAlertDuration(float duration)
    {
        AlertDuration = duration;
        return this;
    }

    public HullHitAlert SetLocalAlert(bool isLocal)
    {
        IsLocalAlert = isLocal;
        return this;
    }

    public HullHitAlert SetBaseVisualLevel(VisualLevel level)
    {
        BaseVisualLevel = level;
        return this;
    }

    public HullHitAlert SetFlashyHudAlert(GameObject flashyHudAlert)
    {
        FlashyHudAlert = flashyHudAlert;
        return this;
    }
}
