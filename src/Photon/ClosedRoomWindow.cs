/// <summary>
/// The window telling the player their room was closed.
/// </summary>
public static class ClosedRoomWindow
{
    /// <summary>
    /// Set once the window has been shown, so it shows once per connection; cleared on a
    /// platform disconnect.
    /// </summary>
    public static bool hasOpenedOnce;
}
