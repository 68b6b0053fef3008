namespace SYSALIN.Client.UI
{
    /// <summary>
    /// Names of the in-game menu's message hub events.
    /// </summary>
    public static class InGameMenuController
    {
        /// <summary>
        /// Published with true when the in-game menu opens and false when it closes.
        /// </summary>
        public const string InGameMenuOpen = "InGameMenuController.InGameMenuOpen";
    }
}
