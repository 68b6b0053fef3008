using System;

namespace Gameplay.Hub
{
    /// <summary>
    /// One quest a player has played: which quest (its asset id as text), its seeds and the state
    /// of its survivor run.
    /// </summary>
    [Serializable]
    public class QuestData
    {
        public string Quest_Filepath;
        public int Seed;
        public int Challenge_Seed = -1;
        public HubSurvivorState HubSurvivorState;
    }
}
