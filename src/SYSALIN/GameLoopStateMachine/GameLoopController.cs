namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The scene object that hands the game loop's state changes to the UI: GameLoopSM is the loop
    /// as its listeners see it, and its OnStateChanged passes on each change of the
    /// GameStateMachine.
    /// </summary>
    public class GameLoopController : ToolClasses.Singleton<GameLoopController>
    {
        /// <summary>
        /// Raised with the old and new state on each change of the GameStateMachine.
        /// </summary>
        public readonly HubEvent<IState, IState> OnStateChanged = new HubEvent<IState, IState>();

        public static GameLoopController GameLoopSM => Instance;

        public void Start()
        {
            var machine = GameStateMachine._instance != null ? GameStateMachine._instance : UnityEngine.Object.FindObjectOfType<GameStateMachine>();
            if (machine != null)
            {
                machine.Observe(this, OnStateChanged.Publish);
            }
        }
    }
}
