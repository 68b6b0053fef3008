namespace SYSALIN.Game
{
    /// <summary>
    /// Whether the chat window is hidden or shown.
    /// </summary>
    public enum ChatChannelState
    {
        Hidden,
        Visible
    }
}
