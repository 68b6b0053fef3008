/// <summary>
/// Announces the ship's spoken lines: onPlayEvent when a line starts (its voice key and the
/// speaker's portrait index), onPlayEnd when it is over.
/// </summary>
public static class SpeakerManager
{
    public static readonly SpeakerSignal<string, short> onPlayEvent = new SpeakerSignal<string, short>();

    public static readonly SpeakerSignal onPlayEnd = new SpeakerSignal();
}
