public partial class StatMod
{
    /// <summary>
    /// The mod's line in a tooltip: its description; empty when it has none.
    /// </summary>
    public string TooltipLine => Description() ?? string.Empty;
}
