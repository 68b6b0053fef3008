using System.Collections.Generic;

public partial class PlayerList
{
    /// <summary>
    /// Every player active in the scene, the local one among them.
    /// </summary>
    public IEnumerable<SYSALIN.Game.Player.Player> AllPlayers => SYSALIN.Space.SpaceObjectsAll.Singleton.ActivePlayers;
}
