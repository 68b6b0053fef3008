/// <summary>
/// VoipManager's cloud id: the voice chat's id of the local player.
/// </summary>
public partial class VoipManager
{
    /// <summary>
    /// The local player's cloud id as voice chat publishes it; null until it is published.
    /// </summary>
    public string cloudID => ThisPlayer.cloudID;
}
