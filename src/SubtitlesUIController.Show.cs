public partial class SubtitlesUIController
{
    /// <summary>
    /// Shows the line of this key with no speaker portrait.
    /// </summary>
    public void ShowSubtitles(string voiceKey)
    {
        OnSpeakerEvent(voiceKey, -1);
    }

    public void HideSubtitles()
    {
        OnSpeakerInterrupted();
    }
}
