namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The faction of a unit as the AI weighs it, by the same numbers as the orbit objects'
    /// factions.
    /// </summary>
    public enum AIUtilityUnitFaction
    {
        None = 0,
        Player,
        Pirate,
        SpaceHulk
    }
}
