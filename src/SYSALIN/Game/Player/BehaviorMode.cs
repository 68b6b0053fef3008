namespace SYSALIN.Game.Player
{
    /// <summary>
    /// How a player's character is being driven: by the player, by something outside (a cutscene,
    /// a seat), or held in stasis.
    /// </summary>
    public enum BehaviorMode
    {
        Normal,
        ExternalControl,
        Stasis
    }
}
