namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// The NPC side of a scenario: the level enemies spawn at and how many waves have come.
    /// </summary>
    public static class NPC
    {
        public static Unity.Mathematics.int2 npcLevel;
        public static int waveCount;
    }
}
