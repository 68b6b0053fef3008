using UnityEngine;

/// <summary>
/// BasePlayerHUD's health colour: red when low, white when full.
/// </summary>
public partial class BasePlayerHUD
{
    private static readonly Color LowHealthColor = new Color(0.76f, 0f, 0f);
    private static readonly Color LowHealthColorAlternative = new Color(0.9f, 0.6f, 0f);

    /// <summary>
    /// The tint for a health fraction from 0 to 1; the alternative scheme uses orange instead of
    /// red for players who tell red apart poorly.
    /// </summary>
    public Color DetermineColor(float percentageValue, bool alternativeScheme = false)
    {
        Color low = alternativeScheme ? LowHealthColorAlternative : LowHealthColor;
        return Color.Lerp(low, Color.white, Mathf.Clamp01(percentageValue));
    }
}
