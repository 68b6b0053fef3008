using UnityEngine;
using EventHandler = Opsive.Shared.Events.EventHandler;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The game's state as the objects of the game see it: named game events sent to an object,
    /// through the event handler its components register with.
    /// </summary>
    public partial class GameState
    {
        /// <summary>
        /// Puts the client's flow back at its start, where it joins a game.
        /// </summary>
        public static void StartClientState()
        {
            GameStateMachine.Current.TransitionTo<GameStates.GSClientStartGame>();
        }

        public static void Send(GameObject target, string eventName)
        {
            EventHandler.ExecuteEvent(target, eventName);
        }
    }
}
