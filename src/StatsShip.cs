/// <summary>
/// The ids of the stats ships carry beside the common StatType ones; they start at 1000 so they
/// never meet a StatType value.
/// </summary>
public static class StatsShip
{
    /// <summary>
    /// The DeathCause that damage from the ship counts as.
    /// </summary>
    public const int DEATH_CAUSE_TYPE = 1000;
}
