/// <summary>
/// An ability that sends start data: each start gets a fresh payload numbered after the last one,
/// so the receivers can tell one start from the next.
/// </summary>
public interface IUseStartData
{
    private static int lastStart;

    /// <summary>
    /// The payload for the next start: its number.
    /// </summary>
    public static object[] NextStart()
    {
        lastStart++;
        return new object[] { lastStart };
    }
}
