namespace Gameplay.Utilities
{
    /// <summary>
    /// How a modifier combines with a stat: a percentage of the base, a multiplier in percent, or
    /// a clamp applied to the final value.
    /// </summary>
    public enum StatModType
    {
        Flat,
        Percentage,
        PercentMultiplier,
        FinalClamp
    }
}
