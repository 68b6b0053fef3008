using System.Collections.Generic;

namespace Gameplay.Quests
{
    /// <summary>
    /// The run's progression: the route's sectors, in jump order, and the quest's sections.
    /// </summary>
    public class QuestProgression
    {
        public static readonly QuestProgression Route = new QuestProgression();

        public List<GameSessionSector> Sectors => GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors;

        public List<GameSessionSection> Sections => CurrentQuestBank.Sections;
    }
}
