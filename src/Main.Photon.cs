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
}
