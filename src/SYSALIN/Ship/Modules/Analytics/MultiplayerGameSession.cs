using System.Collections.Generic;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The running multiplayer session as the ship's systems see it: the map being played and
    /// the game events sent to the clients.
    /// </summary>
    public class MultiplayerGameSession
    {
        /// <summary>
        /// The map of the session: its name and seed.
        /// </summary>
        public class MapState
        {
            public string Map_Name = string.Empty;
            public int Map_Seed;
        }

        /// <summary>
        /// One game event sent to the clients, with its data.
        /// </summary>
        public struct BroadcastEvent
        {
            public GameEventType Type;
            public string Data;
        }

        private static MultiplayerGameSession instance;

        public static MultiplayerGameSession Instance => instance ??= new MultiplayerGameSession();

        public MapState currentMapState = new MapState();

        /// <summary>
        /// The events sent, in order.
        /// </summary>
        public readonly List<BroadcastEvent> SentEvents = new List<BroadcastEvent>();

        public System.Action<GameEventType, string> OnEventBroadcast;

        public void BroadcastEventToClients(GameEventType eventType, string data)
        {
            SentEvents.Add(new BroadcastEvent { Type = eventType, Data = data });
            OnEventBroadcast?.Invoke(eventType, data);
        }
    }
}
