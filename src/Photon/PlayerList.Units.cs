using System.Collections.Generic;

public partial class PlayerList
{
    /// <summary>
    /// The entries of the players in the room, one per actor number.
    /// </summary>
    public readonly List<PlayerUnitVariables> playerUnits = new List<PlayerUnitVariables>();

    public void ClearList()
    {
        playerUnits.Clear();
        isReadyToGo = false;
    }

    /// <summary>
    /// The entry of the given room player, or null when the player is null or not listed.
    /// </summary>
    public static PlayerUnitVariables GetPlayerUnitVariablesFromPlayer(Photon.Realtime.Player player)
    {
        if (player == null)
        {
            return null;
        }

        return Instance.playerUnits.Find(unit => unit.playerNumber == player.ActorNumber);
    }
}
