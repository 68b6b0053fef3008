/// <summary>
/// The factions a spacecraft can belong to; space hulks are derelicts that turrets leave alone.
/// </summary>
public enum FactionEnum
{
    None = 0,
    Player,
    Pirate,
    SpaceHulk,
}

/// <summary>
/// How factions stand towards each other.
/// </summary>
public static class FactionEnumExtensions
{
    /// <summary>
    /// Whether crafts of this faction are friendly to crafts of the other: the same faction
    /// always is, and with includeNeutral set so is a craft of no faction.
    /// </summary>
    public static bool DoesFactionLikeSpaceCrafts(this FactionEnum faction, bool includeNeutral, FactionEnum other)
    {
        if (faction == other)
        {
            return true;
        }

        return includeNeutral && (faction == FactionEnum.None || other == FactionEnum.None);
    }
}
