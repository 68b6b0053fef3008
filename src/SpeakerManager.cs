/// <summary>
/// Announces the ship's spoken lines: onPlayEvent when a line starts (its voice key and the
/// speaker's portrait index), onPlayEnd when it is over.
/// </summary>
public static class SpeakerManager
{
    public static readonly GameSignal<string, short> onPlayEvent = new GameSignal<string, short>();

    public static readonly GameSignal onPlayEnd = new GameSignal();
}
