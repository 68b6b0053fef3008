using System;
using System.Collections.Generic;

/// <summary>
/// The alerts shown on the local player's HUD, in the order they were added.
/// </summary>
public class AlertManagerUi
{
    public static AlertManagerUi Instance { get; } = new AlertManagerUi();

    public readonly List<HullHitAlert> Alerts = new List<HullHitAlert>();

    public event Action<HullHitAlert> AlertAdded;

    public void AddAlert(HullHitAlert alert)
    {
        Alerts.Add(alert);
        AlertAdded?.Invoke(alert);
    }
}
