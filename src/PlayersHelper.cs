/// <summary>
/// The thresholds the end-of-run metrics compare a player's resources with.
/// </summary>
public static class PlayersHelper
{
    /// <summary>
    /// The alloys a run must bring in, in all, to count as concluded.
    /// </summary>
    public const int NUMBER_OF_NEEDED_ALLOYS = 0;

    /// <summary>
    /// The biomass a player's own share must exceed to unlock the background gallery.
    /// </summary>
    public const int MIN_AMOUNT_BIOMASS_FOR_BACKGROUND_GALLERY_UNLOCK = 0;
}
