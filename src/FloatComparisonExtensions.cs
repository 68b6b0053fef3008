/*
 * Tolerance tests for floats: two values are equal when their absolute difference is at most the
 * tolerance, so 1.0 and 1.05 with a tolerance of 0.1 give true.
 */
using System;

/// <summary>
/// Comparing floats within a tolerance.
/// </summary>
public static class FloatComparisonExtensions
{
    public static bool IsAlmostEqual(this float value, float other, float tolerance)
    {
        return Math.Abs(value - other) <= tolerance;
    }

    public static bool IsNotAlmostEqual(this float value, float other, float tolerance)
    {
        return !value.IsAlmostEqual(other, tolerance);
    }
}
