namespace Gameplay
{
    /// <summary>
    /// The local player's role in the session: a spectator watches and builds nothing.
    /// </summary>
    public partial class CGPlayer
    {
        public static CGPlayer Local { get; set; } = new CGPlayer();

        public bool IsSpectator { get; set; }

        /// <summary>
        /// The session being played.
        /// </summary>
        public static global::SessionManager SessionManager => global::SessionManager.Instance;
    }
}
