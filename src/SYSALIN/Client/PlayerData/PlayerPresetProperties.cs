namespace SYSALIN.Client.PlayerData
{
    /// <summary>
    /// Preset cosmetics that, when set, take precedence over the player's own unlockables.
    /// </summary>
    public static class PlayerPresetProperties
    {
        public static ColorSchemeCosmetic cosPlayerColorScheme;
        public static ArmorPatternCosmetic cosArmorPattern;
        public static ProjectionColorCosmetic cosProjectionColor;
    }
}
