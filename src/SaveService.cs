using System;

/// <summary>
/// Tells the UI when the game is being saved; the saving code invokes OnGameSaving.
/// </summary>
public static class SaveService
{
    public static Action OnGameSaving;
}
