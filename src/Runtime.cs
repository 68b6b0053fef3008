/// <summary>
/// Counters kept while the game runs, for spotting load anti-patterns.
/// </summary>
public static class Runtime
{
    /// <summary>
    /// How often each kind of lookup was made.
    /// </summary>
    public static class Tracker
    {
        public static int dataRefRequests;
    }
}
