namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player abilities that are looked up by id.
    /// </summary>
    public enum AbilityId
    {
        None,
        FlyJetpack,
    }
}
