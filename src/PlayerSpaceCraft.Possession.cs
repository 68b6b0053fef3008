using SYSALIN.Game.Player;

public partial class PlayerSpaceCraft
{
    private static Agent _localPossession;

    /// <summary>
    /// What the local player possesses now: the agent of the local player's character; null while
    /// there is no local player.
    /// </summary>
    public static Agent LocalPossession
    {
        get
        {
            var player = LocalPlayer.Instance;
            if (player == null)
            {
                return null;
            }
            if (_localPossession == null || _localPossession.Player != player)
            {
                _localPossession = new Agent(player);
            }
            return _localPossession;
        }
    }
}
