public partial class Main
{
    /// <summary>
    /// Set while a Photon connect is under way, so no second one starts.
    /// </summary>
    public static bool connectInProgress;

    /// <summary>
    /// Whether the Photon master server is reached; false after a disconnect.
    /// </summary>
    public static bool photonStatus;

    /// <summary>
    /// False while a room is being created and joined.
    /// </summary>
    public static bool photonReady = true;

    /// <summary>
    /// Set once the first main menu has come up; invites that come earlier wait for it.
    /// </summary>
    public static bool firstMenuLoaded;

    /// <summary>
    /// The build index of the bootstrap scene the game starts from and is reloaded into.
    /// </summary>
    public static int Bootstrap() => 0;
}
