namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// Names of the space platforms' message hub events.
    /// </summary>
    public static class SpacePlatformEnvironment
    {
        /// <summary>
        /// Published with the platform when a wreck platform becomes the current one (null when none is).
        /// </summary>
        public const string EventCurrentPlatformWreckSet = "SpacePlatformEnvironment.CurrentPlatformWreckSet";
    }
}
