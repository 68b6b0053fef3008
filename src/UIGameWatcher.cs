using UnityEngine.Localization;

/// <summary>
/// Holds what the in-game UI reads about the running game: the mission timer text that the
/// current mission set.
/// </summary>
public class UIGameWatcher
{
    public static UIGameWatcher _instance;
    public static UIGameWatcher Instance => _instance ??= new UIGameWatcher();

    /// <summary>
    /// The localized text shown in a timer label that no timer object drives.
    /// </summary>
    public LocalizedString CachedMissionTimerLocalization;
}
