using System;

/// <summary>
/// The faction an object belongs to, as the flags of SpaceCraftPingTarget.EFactions, and the
/// questions asked about it (is it an ally, a Sheppard, Hollow, unaligned or neutral).
/// </summary>
[Serializable]
public class FactionInformation
{
    public SpaceCraftPingTarget.EFactions Faction = SpaceCraftPingTarget.EFactions.none;

    public bool IsFactionAlly()
    {
        return Faction.HasFlag(SpaceCraftPingTarget.EFactions.ally);
    }

    public bool IsFactionSheppard()
    {
        return Faction.HasFlag(SpaceCraftPingTarget.EFactions.sheperd);
    }

    public bool IsFactionHollow()
    {
        return Faction.HasFlag(SpaceCraftPingTarget.EFactions.hollow);
    }

    public bool IsFactionUnaligned()
    {
        return Faction.HasFlag(SpaceCraftPingTarget.EFactions.unaligned);
    }

    public bool IsFactionNeutral()
    {
        return Faction.HasFlag(SpaceCraftPingTarget.EFactions.neutral);
    }
}
