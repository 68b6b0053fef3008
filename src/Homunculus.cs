using System;

/// <summary>
/// The homunculus: the talking head a ship carries. Its speaker broadcasts are raised for every
/// listener; a homunculus that controls its ship's systems says so in isControlling.
/// </summary>
public class Homunculus
{
    /// <summary>
    /// Raised with the voice key and the speaking character's portrait index when a line is
    /// broadcast on the speaker.
    /// </summary>
    public static event Action<string, short> OnSpeakerBroadcastRequest;

    /// <summary>
    /// Raised when the line on the speaker is cut off.
    /// </summary>
    public static event Action OnSpeakerBroadcastInterrupted;

    /// <summary>
    /// How many character portraits the speaker has.
    /// </summary>
    public static short CharacterPortraitCount = 1;

    public bool isControlling;

    public static void RequestSpeakerBroadcast(string voiceKey, short characterPortraitIndex)
    {
        OnSpeakerBroadcastRequest?.Invoke(voiceKey, characterPortraitIndex);
    }

    public static void InterruptSpeakerBroadcast()
    {
        OnSpeakerBroadcastInterrupted?.Invoke();
    }

    /// <summary>
    /// The portrait after the given one, starting over after the last.
    /// </summary>
    public static short GetNextCharacterIndex(int currentIndex)
    {
        if (CharacterPortraitCount <= 1)
            return 0;
        return (short)((currentIndex + 1) % CharacterPortraitCount);
    }
}
