using System.Linq;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// The room of a player-made (user) game; its host may remove players.
/// </summary>
public class UgcRoom : MonoBehaviour
{
    /// <summary>
    /// The host removes the player with that user ID from the room; others cannot.
    /// </summary>
    public bool KickPlayer(string userID)
    {
        if (!PhotonNetwork.IsMasterClient || PhotonNetwork.PlayerList == null)
            return false;

        Photon.Realtime.Player player = PhotonNetwork.PlayerList.FirstOrDefault(p => p.UserId == userID);
        return player != null && PhotonNetwork.CloseConnection(player);
    }
}
