using Photon.Pun;
using PlatformAbstractionLayer;

/// <summary>
/// Photon look-ups the platform code needs.
/// </summary>
public static class Utility_Photon
{
    /// <summary>
    /// The actor number of the room player whose user ID is the given platform user's, or -1 when
    /// out of a room or no such player is in it.
    /// </summary>
    public static int GetPlayerNumberFromUserID(UserID userID)
    {
        if (!PhotonNetwork.InRoom || PhotonNetwork.CurrentRoom == null)
        {
            return -1;
        }

        foreach (Photon.Realtime.Player player in PhotonNetwork.CurrentRoom.Players.Values)
        {
            if (player.UserId == userID.ToString())
            {
                return player.ActorNumber;
            }
        }

        return -1;
    }
}
