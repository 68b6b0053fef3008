namespace Gameplay.NPC.AI
{
    /// <summary>
    /// What holds for every NPC faction at once: the global effects, such as how NPCs progress
    /// with their level.
    /// </summary>
    public class FactionManager
    {
        /// <summary>
        /// Effects applied to all NPCs.
        /// </summary>
        public class GlobalEffects
        {
            public ENPCProgressionType NPCProgressionType = ENPCProgressionType.DoNotChange;
        }

        private static FactionManager _instance;

        public static FactionManager instance => _instance ??= new FactionManager();

        public readonly GlobalEffects globalEffects = new GlobalEffects();
    }
}
