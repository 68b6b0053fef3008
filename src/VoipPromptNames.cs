namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// The names of the voice chat prompts.
    /// </summary>
    public static class VoipPromptNames
    {
        public const string VoicePlayerListToggle = "VoicePlayerListToggle";
    }
}
