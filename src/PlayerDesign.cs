using Photon.Realtime;

/// <summary>
/// How one player's character looks: the player and their chosen design, from their player
/// properties.
/// </summary>
public class PlayerDesign
{
    public const string DesignProperty = "playerDesign";

    public readonly Player Player;

    /// <summary>
    /// The design the player chose, as their properties carry it; empty when they set none.
    /// </summary>
    public string DesignId => Player != null && Player.CustomProperties.TryGetValue(DesignProperty, out object value) ? value as string ?? string.Empty : string.Empty;

    public PlayerDesign(Player player)
    {
        Player = player;
    }
}
