namespace SYSALIN
{
    /// <summary>
    /// Process-wide shared state; Random is the one generator that weighted picks draw from.
    /// </summary>
    public static class Global
    {
        public static readonly System.Random Random = new System.Random();
    }
}
