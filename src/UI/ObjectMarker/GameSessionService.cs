namespace SYSALIN.Game.Subsystems
{
    /// <summary>
    /// The running game session as a service; there is one only while a session runs.
    /// </summary>
    public class GameSessionService
    {
        private static GameSessionService _instance;

        /// <summary>
        /// The service of the session that runs now; null while no session runs.
        /// </summary>
        public static GameSessionService Instance
        {
            get
            {
                var session = global::GameSession.Instance;
                if (session == null)
                {
                    return null;
                }

                if (_instance == null || _instance.Session != session)
                {
                    _instance = new GameSessionService(session);
                }

                return _instance;
            }
        }

        public readonly global::GameSession Session;

        public GameSessionService(global::GameSession session)
        {
            Session = session;
        }
    }
}
