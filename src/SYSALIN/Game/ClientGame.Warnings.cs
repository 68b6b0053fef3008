namespace SYSALIN.Game
{
    public partial class ClientGame
    {
        public partial class SessionView
        {
            /// <summary>
            /// The session's warnings.
            /// </summary>
            public readonly WarningManager WarningManager = new WarningManager();
        }
    }
}
