namespace Code.UI
{
    /// <summary>
    /// A message shown to the player for a while in the notification area.
    /// </summary>
    public class Notification
    {
        public string message;

        /// <summary>
        /// Seconds it stays at most.
        /// </summary>
        public float maxDuration;

        /// <summary>
        /// Whether the message's own colour tags are applied.
        /// </summary>
        public bool setColor;
    }
}
