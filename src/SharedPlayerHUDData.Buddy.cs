using SYSALIN.Game.Player;

/// <summary>
/// SharedPlayerHUDData made for a given player, as a co-op buddy's HUD is.
/// </summary>
public partial class SharedPlayerHUDData
{
    public SharedPlayerHUDData()
    {
    }

    /// <summary>
    /// Takes the player's cloud id, its Photon user id.
    /// </summary>
    public SharedPlayerHUDData(Player player)
    {
        CloudId = player.PhotonPlayer != null ? player.PhotonPlayer.UserId : null;
    }
}
