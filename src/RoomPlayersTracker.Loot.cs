using System.Collections.Generic;
using Gameplay.Loot;

/// <summary>
/// RoomPlayersTracker's players as the loot code reads them: only the tracked, non-null entries.
/// </summary>
public partial class RoomPlayersTracker
{
    /// <summary>
    /// The players of the room by actor number, without the null placeholders.
    /// </summary>
    public Dictionary<int, RoomPlayer> ActiveGamePlayers
    {
        get
        {
            var players = new Dictionary<int, RoomPlayer>();
            foreach (KeyValuePair<int, RoomPlayer> pair in Players)
            {
                if (pair.Value != null)
                {
                    players[pair.Key] = pair.Value;
                }
            }

            return players;
        }
    }

    /// <summary>
    /// The first player registered for the loot kind; null when none is.
    /// </summary>
    public RoomPlayer FindPlayerWithRegisteredLootResourceType(LootResourceType lootResourceType)
    {
        foreach (RoomPlayer player in ActiveGamePlayers.Values)
        {
            if ((player.RegisteredLootResources & lootResourceType) != 0)
            {
                return player;
            }
        }

        return null;
    }
}
