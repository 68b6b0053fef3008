namespace Gameplay.Damage
{
    /// <summary>
    /// How far a hit reaches: only what it strikes, or everything within a radius of it.
    /// </summary>
    public enum ImpactRangeType
    {
        SingleTarget,
        AreaOfEffect
    }
}
