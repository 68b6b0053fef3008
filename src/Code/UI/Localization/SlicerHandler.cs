using System.Collections.Generic;

namespace Code.UI.Localization
{
    /// <summary>
    /// The loot events that unlock once a game event reaches a required value, one per game event.
    /// </summary>
    public static class SlicerHandler
    {
        public static readonly Dictionary<GameEvent, PreUnlockLootEvent> PreUnlockLootEvents = new Dictionary<GameEvent, PreUnlockLootEvent>();

        /// <summary>
        /// The loot event registered for the game event; one requiring nothing is registered the
        /// first time a game event without one is asked for.
        /// </summary>
        public static PreUnlockLootEvent GetPreUnlockLootEventByGameEvent(GameEvent gameEvent)
        {
            if (!PreUnlockLootEvents.TryGetValue(gameEvent, out var lootEvent))
            {
                lootEvent = new PreUnlockLootEvent { GameEvent = gameEvent };
                PreUnlockLootEvents[gameEvent] = lootEvent;
            }

            return lootEvent;
        }
    }

    /// <summary>
    /// A loot event that unlocks once its game event reaches RequiredBaseValue.
    /// </summary>
    public class PreUnlockLootEvent
    {
        public GameEvent GameEvent;
        public long RequiredBaseValue;
    }
}
