public static partial class Constants
{
    /// <summary>
    /// Element names and classes the menus look up.
    /// </summary>
    public static class Class
    {
        public const string CONTEXT_INFO_HEADER_LABEL = "context-info-header-label";
        public const string CONTEXT_INFO_TOOLTIP_LABEL = "context-info-tooltip-label";
        public const string JOIN_ROOM_NAV = "join-room-nav";
    }

    /// <summary>
    /// Keys of the player settings the menus read.
    /// </summary>
    public static class Song
    {
        public const string SETTING_KEY_ALLOW_CROSS_PLATFORM = "allow-cross-platform";
    }
}
