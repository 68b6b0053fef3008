namespace Gameplay.NPC
{
    /// <summary>
    /// Messages on the NPC spawn channel: what happened to a spawned NPC.
    /// </summary>
    public class NpcSpawnRequest
    {
        public enum Event
        {
            MineSpawned,
            MineExploded,
        }
    }
}
