using SYSALIN.GameLoopStateMachine;

namespace SYSALIN.Game
{
    /// <summary>
    /// The local game loop's changes on the message hub: once the event name is first read, every
    /// change of the local loop state is published under it with the old and new state.
    /// </summary>
    public static class GameLoopEvents
    {
        public static readonly string LocalGameStateChanged = "GameLoopEvents.LocalGameStateChanged";

        static GameLoopEvents()
        {
            GameLoopState.OnLocalGameStateChanged += (oldState, newState) =>
                MessageHub.GlobalInstance.Publish<IState, IState>(oldState, newState, LocalGameStateChanged);
        }
    }
}
