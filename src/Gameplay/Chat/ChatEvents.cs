using SYSALIN.Client.Ship.Modules.Mediators;

namespace Gameplay.Chat
{
    /// <summary>
    /// The keys of the ship-wide events the chat listens to.
    /// </summary>
    public static class ShipGlobalEvents
    {
        public const string OnPlayerTransitioned = nameof(OnPlayerTransitioned);
        public const string TerminalModuleState = nameof(TerminalModuleState);
    }

    /// <summary>
    /// The events the module mediators raise: a player's transition (between the ship's places)
    /// and a terminal module being taken into or out of use.
    /// </summary>
    public class MediatorEventAPI
    {
        private static MediatorEventAPI instance;

        public static MediatorEventAPI Instance
        {
            get => instance ??= new MediatorEventAPI();
            set => instance = value;
        }

        public readonly KeyedEvent HasTransitioned = new KeyedEvent();
        public readonly KeyedEventOf<TerminalModuleMediator, bool> TerminalModuleState = new KeyedEventOf<TerminalModuleMediator, bool>();
    }

    /// <summary>
    /// The events of the game session the chat listens to: a game terminal being used or left.
    /// </summary>
    public static class GameSessionEvents
    {
        public static readonly KeyedEventOf<bool> GameTerminalUsedStatus = new KeyedEventOf<bool>();
    }
}
