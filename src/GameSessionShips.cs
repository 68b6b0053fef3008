using System.Collections.Generic;
using SYSALIN.Space;

/// <summary>
/// The ships of a running session: every ship in every sector the session has made available.
/// </summary>
public partial class GameSessionShips
{
    public readonly GameSession session;

    public GameSessionShips(GameSession session)
    {
        this.session = session;
    }

    /// <summary>
    /// Every ship of every available sector, walked afresh on each enumeration.
    /// </summary>
    public IEnumerable<SpaceCraft> AllShips
    {
        get
        {
            if (session?.AvailableSectors == null) yield break;
            foreach (var sector in session.AvailableSectors.Values)
            {
                if (sector == null) continue;
                foreach (var ship in sector.spaceCraft)
                {
                    if (ship != null) yield return ship;
                }
            }
        }
    }
}
