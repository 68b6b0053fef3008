using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small conversions on plain values: degrees to radians, range remapping, clamping, and passing a value through a function inline.
/// </summary>
public static class ValueExtensions
{
    public static R Apply<T, R>(this T value, Func<T, R> function)
    {
        return function(value);
    }

    /// <summary>
    /// The value as a whole number, rounded to the nearest.
    /// </summary>
    public static int GetValueInt<T>(this T value) where T : IComparable<T>
    {
        return (int)Math.Round(Convert.ToDouble(value));
    }

    public static float Radians(this float degrees)
    {
        return degrees * Mathf.Deg2Rad;
    }

    public static float Radians(this int degrees)
    {
        return degrees * Mathf.Deg2Rad;
    }

    /// <summary>
    /// Maps value from [fromLow, fromHigh] onto [toLow, toHigh], e.g. 0.5 from [0, 1] onto [1, 12]
    /// gives 6.5.
    /// </summary>
    public static float RemapPos(this float value, float fromLow, float fromHigh, float toLow, float toHigh)
    {
        return toLow + (value - fromLow) * (toHigh - toLow) / (fromHigh - fromLow);
    }

    public static float Clamp(this float value, float min, float max)
    {
        return Mathf.Clamp(value, min, max);
    }
}
