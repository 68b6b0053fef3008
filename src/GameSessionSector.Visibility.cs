using System.Collections.Generic;
using SYSALIN.Galaxy;

/// <summary>
/// GameSessionSector as the scenarios show and hide it for each player.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// How the sector shows for each player a scenario has set it for.
    /// </summary>
    public readonly Dictionary<SYSALIN.Game.Player.Player, SectorVisibility> visibilityForPlayer = new Dictionary<SYSALIN.Game.Player.Player, SectorVisibility>();

    public void SetVisibilityForPlayer(SectorVisibility visibility, SYSALIN.Game.Player.Player player)
    {
        if (player == null)
        {
            return;
        }

        visibilityForPlayer[player] = visibility;
    }
}
