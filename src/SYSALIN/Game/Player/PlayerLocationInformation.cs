namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Where a player is: the sector, telling its listeners when it changes.
    /// </summary>
    public class PlayerLocationInformation
    {
        public readonly EventVariable<GameSessionSector> sector = new EventVariable<GameSessionSector>();
    }
}
