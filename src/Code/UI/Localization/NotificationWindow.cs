namespace Code.UI.Localization
{
    /// <summary>
    /// The notification window's event names.
    /// </summary>
    public partial class NotificationWindow
    {
        /// <summary>
        /// Executed once the window's text is ready and its animation may be considered done.
        /// </summary>
        public const string ON_ANIMATION_COMPLETED = "NotificationWindow__OnAnimationCompleted";
    }
}
