using System;
using Gameplay.Carryables;
using SYSALIN.Objects;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Listeners of the socket events, named by the kind of event data (T) they are for.
    /// </summary>
    public static partial class GameEventDispatcher
    {
        public static void AddListener<T>(string eventName, Action<ICarryablesSocket, Player.Player, CarryableObject> listener) => Add(eventName, listener);
        public static void AddListener<T>(string eventName, Action<ICarryablesSocket, CarryableObject> listener) => Add(eventName, listener);

        public static void RemoveListener<T>(string eventName, Action<ICarryablesSocket, Player.Player, CarryableObject> listener) => Remove(eventName, listener);
        public static void RemoveListener<T>(string eventName, Action<ICarryablesSocket, CarryableObject> listener) => Remove(eventName, listener);
    }
}
