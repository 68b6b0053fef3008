namespace Gameplay.Factory
{
    /// <summary>
    /// Categories log lines are filed under.
    /// </summary>
    public static class LogCategoryConstants
    {
        public const string Fabrication = "Fabrication";
        public const string Performance = "Performance";
    }
}
