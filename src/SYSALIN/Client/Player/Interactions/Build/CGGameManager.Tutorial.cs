namespace SYSALIN
{
    public static partial class CGGameManager
    {
        /// <summary>
        /// The tutorial notifications shown to this client.
        /// </summary>
        public static TutorialNotificationManager TutorialNotificationManager { get; } = new TutorialNotificationManager();
    }
}
