namespace SYSALIN.Game.Settings
{
    /// <summary>
    /// The settings in use, for code that reads them without a reference of its own.
    /// </summary>
    public static class SettingsAccessor
    {
        public static DebugSettings GetSettings()
        {
            return DebugSettings.Instance;
        }
    }
}
