using System;

/// <summary>
/// Application-wide moments components hook into: the application quitting, and the player
/// characters having loaded.
/// </summary>
public static class ResourceManagerHookups
{
    public static bool IsQuitting;

    public static event Action OnCharactersLoaded;

    public static void CharactersLoaded()
    {
        OnCharactersLoaded?.Invoke();
    }

    public static void Quit()
    {
        IsQuitting = true;
    }
}
