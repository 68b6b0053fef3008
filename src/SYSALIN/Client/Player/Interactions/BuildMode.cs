namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// What a build socket takes: a module built on it, or a backlight. A hull keeps one socket per
    /// mode, at the mode's index.
    /// </summary>
    public enum BuildMode
    {
        Build,
        Backlight,
    }
}
