using UnityEngine;

public partial class BasePlayerHUD
{
    /// <summary>
    /// The health bands the HUD shows, by the 0..1 health fraction: above two thirds "high",
    /// above one third "medium", else "low".
    /// </summary>
    public static string DetermineHealthState(float percentageValue)
    {
        if (percentageValue > 2f / 3f)
        {
            return "high";
        }

        return percentageValue > 1f / 3f ? "medium" : "low";
    }
}
