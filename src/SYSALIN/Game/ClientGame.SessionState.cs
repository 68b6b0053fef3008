namespace SYSALIN.Game
{
    public partial class ClientGame
    {
        public partial class SessionView
        {
            /// <summary>
            /// The state of the running game.
            /// </summary>
            public ClientGameState GameState => Current != null ? Current.GameState : default;

            /// <summary>
            /// The tutorial under way in the session; null outside one.
            /// </summary>
            public TutorialInstance TutorialInstance;
        }
    }
}
