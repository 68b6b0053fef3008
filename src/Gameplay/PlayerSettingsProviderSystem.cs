namespace Gameplay
{
    /// <summary>
    /// The player's settings that gameplay systems follow, read from the player's settings by key.
    /// </summary>
    public static class PlayerSettingsProviderSystem
    {
        /// <summary>
        /// The settings as they stand now.
        /// </summary>
        public static Settings RelevantSettings => new Settings
        {
            uiFsTargetLock = PlayerSettingsManager.GetSettingValueFromKey<bool>(nameof(Settings.uiFsTargetLock)),
        };

        public class Settings
        {
            /// <summary>
            /// The point defense's barrels follow the target it locks onto.
            /// </summary>
            public bool uiFsTargetLock;
        }
    }
}
