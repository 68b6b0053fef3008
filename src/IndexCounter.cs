/// <summary>
/// A counter that steps through the indices from Min to Max; when it loops it starts over at Min
/// after Max, else it stays at Max.
/// </summary>
public class IndexCounter
{
    public readonly int Min;
    public readonly int Max;
    public readonly bool Loop;
    public int Current;

    public IndexCounter(int min, int max, bool loop)
    {
        Min = min;
        Max = max;
        Loop = loop;
        Current = min;
    }

    /// <summary>
    /// Steps to the next index and hands it back.
    /// </summary>
    public int Next()
    {
        if (Current < Max)
            Current++;
        else if (Loop)
            Current = Min;
        return Current;
    }
}
