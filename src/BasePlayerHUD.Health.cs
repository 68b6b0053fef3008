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

    /// <summary>
    /// The tint of the health icon for the health band: green, yellow and red, or blue, white and
    /// orange in the colour-blind scheme.
    /// </summary>
    public static Color DetermineColor(float percentageValue, bool colorBlind = false)
    {
        switch (DetermineHealthState(percentageValue))
        {
            case "high":
                return colorBlind ? new Color(0.2f, 0.5f, 1f) : Color.green;
            case "medium":
                return colorBlind ? Color.white : Color.yellow;
            default:
                return colorBlind ? new Color(1f, 0.5f, 0f) : Color.red;
        }
    }
}
