using System;

/// <summary>
/// The screens shown over the local player's view.
/// </summary>
public class PlayerEffects
{
    public MenuTitle MenuTitle;

    public MissionCompleteHUD MissionCompleteHud;
}

/// <summary>
/// The screens shown over the local player's view now, and picking one of them.
/// </summary>
public static class PlayerEffectsManager
{
    /// <summary>
    /// The screens in use; null while none are.
    /// </summary>
    public static PlayerEffects Active;

    /// <summary>
    /// The screen <paramref name="select"/> picks from those in use; null while none are in use.
    /// </summary>
    public static T GetActivePlayerEffect<T>(Func<PlayerEffects, T> select) where T : class
    {
        return Active != null ? select(Active) : null;
    }
}
