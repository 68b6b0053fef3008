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
        public static void Send(GameObject target, string eventName)
        {
            EventHandler.ExecuteEvent(target, eventName);
        }
    }
}
