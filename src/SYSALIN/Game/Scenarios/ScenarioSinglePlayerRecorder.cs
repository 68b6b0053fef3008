namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Records what happened to the players during a scenario: whether any of them died. Reset at
    /// the start of each scenario.
    /// </summary>
    public static class ScenarioSinglePlayerRecorder
    {
        public static bool PlayerDeathOccurred { get; private set; }

        public static void RecordPlayerDeath()
        {
            PlayerDeathOccurred = true;
        }

        public static void Reset()
        {
            PlayerDeathOccurred = false;
        }
    }
}
