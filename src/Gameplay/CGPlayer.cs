namespace Gameplay
{
    /// <summary>
    /// The local player's way to the session it plays.
    /// </summary>
    public static class CGPlayer
    {
        /// <summary>
        /// The session being played.
        /// </summary>
        public static global::SessionManager SessionManager => global::SessionManager.Instance;
    }
}
