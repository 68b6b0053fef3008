namespace SYSALIN.Client.Quests.Behaviours
{
    /// <summary>
    /// Keeps the quest event objects of the scene, as the quest start zone found them.
    /// </summary>
    public class ShipEventsCreator
    {
        private static ShipEventsCreator instance;

        public static ShipEventsCreator Instance => instance ??= new ShipEventsCreator();

        public QuestEvent[] Events = new QuestEvent[0];
    }
}
