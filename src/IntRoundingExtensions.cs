using System;

/// <summary>
/// Rounding of whole numbers to a step.
/// </summary>
public static class IntRoundingExtensions
{
    /// <summary>
    /// The multiple of <paramref name="step"/> nearest to the value, halves away from zero; the
    /// value itself when the step is not positive.
    /// </summary>
    public static int RoundToNearest(this int value, int step)
    {
        if (step <= 0)
        {
            return value;
        }
        return (int)Math.Round(value / (double)step, MidpointRounding.AwayFromZero) * step;
    }
}
