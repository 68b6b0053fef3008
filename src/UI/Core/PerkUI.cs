namespace UI.Core
{
    /// <summary>
    /// Style classes of the perk tooltips: the quartile classes place a tooltip by where its perk
    /// sits on the screen.
    /// </summary>
    public static class PerkUI
    {
        public const string PERK_TOOLTIP_SIXTH_QUARTILE = "perk-tooltip--sixth-quartile";
        public const string PERK_TOOLTIP_SEVENTH_QUARTILE = "perk-tooltip--seventh-quartile";
    }
}
