namespace UI
{
    public static partial class NetworkController
    {
        /// <summary>
        /// Whether the player is in a private session (their own choices are kept by GameManager, not the venue).
        /// </summary>
        public static bool InPrivateMode { get; set; }
    }
}
