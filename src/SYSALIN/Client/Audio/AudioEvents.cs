namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// Names of the message hub events the ship's voice publishes.
    /// </summary>
    public static class AudioEvents
    {
        /// <summary>
        /// Published with the sequence when a line of it starts.
        /// </summary>
        public const string ChatterMsgBegin = "AudioEvents.ChatterMsgBegin";

        /// <summary>
        /// Published with the sequence (null when the voice was cut off) and whether it ran to
        /// its end.
        /// </summary>
        public const string ChatterMsgComplete = "AudioEvents.ChatterMsgComplete";
    }
}
