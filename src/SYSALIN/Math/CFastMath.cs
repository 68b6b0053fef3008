/// <summary>
/// Cheap math helpers for values that UI and audio code maps between ranges.
/// </summary>
public static class CFastMath
{
    /// <summary>
    /// Maps value from the range fromMin..fromMax onto toMin..toMax, clamped to the target range.
    /// An empty source range maps everything onto toMin.
    /// </summary>
    public static float Remap(float fromMin, float fromMax, float toMin, float toMax, float value)
    {
        float span = fromMax - fromMin;
        if (span == 0f)
        {
            return toMin;
        }

        float t = (value - fromMin) / span;
        if (t < 0f)
        {
            t = 0f;
        }
        else if (t > 1f)
        {
            t = 1f;
        }

        return toMin + (toMax - toMin) * t;
    }
}
