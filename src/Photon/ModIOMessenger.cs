using System;

/// <summary>
/// Shows the player a message (by localization key) with the wave effect, after a delay.
/// </summary>
public static class ModIOMessenger
{
    public static event Action<string, LanguageTable.Language> OnMessage;

    public static string LastMessage { get; private set; }

    public static void ShowMessageAndWaveVfxAfterDelay(string key, LanguageTable.Language language, float delaySeconds)
    {
        CoroutineHelper.Current.WaitForSeconds(delaySeconds, () =>
        {
            LastMessage = key;
            OnMessage?.Invoke(key, language);
        });
    }

    /// <summary>
    /// Shows the message of the key at once, in English (the one language the table has).
    /// </summary>
    public static void ShowMessage(string key)
    {
        LastMessage = key;
        OnMessage?.Invoke(key, LanguageTable.Language.english);
    }
}
