namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The mission side's view of the game: whether the scenes have loaded, and the session's
    /// objective state.
    /// </summary>
    public partial class GameController
    {
        /// <summary>
        /// The session's state: which objective results are flagged now.
        /// </summary>
        public class SessionState
        {
            public int ObjectiveStateMask;
        }

        /// <summary>
        /// The session as the missions read it.
        /// </summary>
        public partial class SessionView
        {
            public readonly SessionState State = new SessionState();
        }

        public static GameController Instance = new GameController();

        /// <summary>
        /// True once the game's scenes have finished loading and the level has started.
        /// </summary>
        public bool LoadUnityCompleted => LevelManager.Instance.IsLevelStarted;

        public readonly SessionView GameSession = new SessionView();
    }
}
