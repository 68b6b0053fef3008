/// <summary>
/// The player's own preferences, with the experimental options they switched on.
/// </summary>
public static partial class CGPlayerPrefs
{
    public static readonly UserPrefs User = new UserPrefs();

    public partial class UserPrefs
    {
        public readonly ExperimentalPrefs Experimental = new ExperimentalPrefs();
    }

    public class ExperimentalPrefs
    {
        public readonly ExperimentalSettings Settings = new ExperimentalSettings();
    }

    /// <summary>
    /// Options still being tried out; all off unless the player turns them on.
    /// </summary>
    public class ExperimentalSettings
    {
        /// <summary>
        /// Keep looked-up localized strings, instead of looking them up each time.
        /// </summary>
        public bool localizationStringCache;
    }
}
