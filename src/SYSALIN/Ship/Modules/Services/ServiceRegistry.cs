namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Where modules find the game's services: the local player's bootstrap and character, game
    /// events, quests and the player's network profile.
    /// </summary>
    public static class ServiceRegistry
    {
        public static PlayerBootstrapService PlayerBootstrap { get; } = new PlayerBootstrapService();

        public static NetworkCharacterService NetworkCharacter { get; } = new NetworkCharacterService();

        public static GameEventsService GameEvents { get; } = new GameEventsService();

        public static QuestLoaderService QuestLoader { get; } = new QuestLoaderService();

        public static NetworkProfileService NetworkProfileService { get; } = new NetworkProfileService();
    }
}
