using System;

/// <summary>
/// Voice lines as the UI hears of them: a line starts (its localisation key and the speaker's
/// portrait index) or is cut off.
/// </summary>
public static class VoiceEvents
{
    public static event Action<string, short> OnVoiceStarted;
    public static event Action OnVoiceInterrupted;

    public static void VoiceStarted(string voiceKey, short characterPortraitIndex)
    {
        OnVoiceStarted?.Invoke(voiceKey, characterPortraitIndex);
    }

    public static void VoiceInterrupted()
    {
        OnVoiceInterrupted?.Invoke();
    }
}
