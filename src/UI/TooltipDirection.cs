namespace UI
{
    /// <summary>
    /// Where a tooltip opens: beside its element (relative) or at a fixed screen place.
    /// </summary>
    public enum TooltipDirection
    {
        Relative,
        Fixed
    }
}
