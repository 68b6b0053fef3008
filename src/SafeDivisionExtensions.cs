/// <summary>
/// Division that answers 0 instead of infinity or NaN when the divisor is 0, e.g. for fill ratios of bars whose maximum is still 0.
/// </summary>
public static class SafeDivisionExtensions
{
    public static float SafeDivision(this float value, float divisor)
    {
        return divisor == 0f ? 0f : value / divisor;
    }
}
