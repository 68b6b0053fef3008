/// <summary>
/// Names of the UI's localisation tables and the keys made from indices.
/// </summary>
public static class UILocalisationKeys
{
    /// <summary>
    /// The table of the UI's tooltip and subtitle texts.
    /// </summary>
    public const string UITooltipsTxt = "UITooltips";

    /// <summary>
    /// The sprite key of a crew member's portrait.
    /// </summary>
    public static string CrewSprite(int portraitIndex)
    {
        return "crew_portrait_" + portraitIndex;
    }
}
