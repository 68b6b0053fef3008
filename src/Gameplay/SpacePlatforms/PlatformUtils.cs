using SYSALIN;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The wreck platform the players are on now.
    /// </summary>
    public static class PlatformUtils
    {
        private static SpacePlatform _currentWreckPlatform;

        /// <summary>
        /// Setting it to another platform publishes
        /// <see cref="SpacePlatformEnvironment.EventCurrentPlatformWreckSet"/> with it.
        /// </summary>
        public static SpacePlatform CurrentWreckPlatform
        {
            get => _currentWreckPlatform;
            set
            {
                if (_currentWreckPlatform == value)
                {
                    return;
                }

                _currentWreckPlatform = value;
                MessageHub.GlobalInstance.Publish(value, SpacePlatformEnvironment.EventCurrentPlatformWreckSet);
            }
        }
    }
}
