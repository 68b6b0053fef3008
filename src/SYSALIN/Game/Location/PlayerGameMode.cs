namespace SYSALIN.Game.Location
{
    /// <summary>
    /// A mode a player can be in, as the location analyzer reports it.
    /// </summary>
    public abstract class PlayerGameMode
    {
        public override string ToString() => GetType().Name;
    }
}
