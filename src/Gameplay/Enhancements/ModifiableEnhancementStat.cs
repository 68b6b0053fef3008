namespace Gameplay.Enhancements
{
    /// <summary>
    /// The stats (by stat type id) that scale enhancements: how long they stay active and how
    /// well they can be repaired.
    /// </summary>
    public enum ModifiableEnhancementStat
    {
        DurationMultiplier = 1000,
        RepairMultiplier = 1001
    }
}
