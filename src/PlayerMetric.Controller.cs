using SYSALIN.Client.Player;

/// <summary>
/// PlayerMetric as the end-of-run metrics read it: the local player's controller.
/// </summary>
public abstract partial class PlayerMetric
{
    /// <summary>
    /// The local player's controller; null while the local player has none.
    /// </summary>
    public PlayerController GetPlayerController()
    {
        return PlayerController.localInstance;
    }
}
