/*
 * Tracks the players in the current Photon room in a dictionary keyed by actor number. Entries are
 * built from each player's custom properties and later filled in from their PlayFab public
 * profile. Photon callbacks drive it: joining fills it from the room's player list, entering
 * replaces an entry, leaving removes one, and a master client switch clears it. Departures and
 * known-player name updates are announced as SteamPVP server messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
using PlayFab.ClientModels;
using PlayFab;

public partial class RoomPlayersTracker : ToolClasses.PunSingleton<RoomPlayersTracker>
{
    /// <summary>
    /// Values can be null because OnCreatedRoom seeds null placeholders, so readers must skip
    /// nulls, as AverageRank does.
    /// </summary>
    public Dictionary<int, RoomPlayer> Players = new Dictionary<int, RoomPlayer>();

    public override void OnEnable()
    {
        base.OnEnable();
    }
    public override void OnDisable()
    {
        base.OnDisable();
    }
    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        Player player = newPlayer;
        int ID = player.ActorNumber;

        // Removing the key first lets AddPlayer insert the new entry, because AddPlayer refuses a
        // key that already exists; a placeholder is cleared the same way.
        if (Players.ContainsKey(ID))
        {
            Players[ID] = null;
            Players.Remove(ID);
        }

        AddPlayer(newPlayer);
    }
    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        Player player = otherPlayer;
        int ID = player.ActorNumber;

        if (player.CustomProperties.ContainsKey("player"))
        {
            string nickName = (string)player.CustomProperties["player"];
            int rank = (int)player.CustomProperties["rank"];

            SteamPVP.SendServerMessage($"Player {nickName} left the match");
        }
        else
        {
            SteamPVP.SendServerMessage($"Player {ID} left the match");

        }

        if (Players.ContainsKey(ID))
        {
            Players[ID] = null;
            Players.Remove(ID);
        }
    }

    public override void OnPlayerPropertiesUpdate(Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
    {
        Player player = targetPlayer;
        int ID = player.ActorNumber;

        // The name message goes out only for players already tracked, and the tracked entry itself
        // is not updated from the changed properties.
        if (player.CustomProperties.ContainsKey("player"))
        {
            if (this.Players.ContainsKey(ID))
            {
                string nickName = (string)player.CustomProperties["player"];
                int rank = (int)player.CustomProperties["rank"];

                SteamPVP.SendServerMessage($"Player {ID} is named as {nickName}");
            }
        }
        else
        {
            Debug.LogWarning("Player didn't include player data? Like nickname and rank");
        }
    }

    /// <summary>
    /// Integer mean of the non-null ranks, floored at 1. Ranks 3, 4 and 4 give 11 / 3 = 3, and an
    /// empty or all-null table gives 1.
    /// </summary>
    public int AverageRank()
    {
        int total = 0;
        int playerCount = 0;
        foreach (var value in Players.Values)
        {
            if (value == null) continue;
            total += value.Rank;
            playerCount++;
        }
        if (playerCount == 0) return 1;
        return total / playerCount <= 0 ? 1 : total / playerCount;
    }

    public void ResetCurrentPlayers()
    {
        Players.Clear();
    }
    /// <summary>
    /// Players without a "player" property are not added. The other properties are cast directly,
    /// so each must be present with the matching type. Rank is narrowed to a byte and wraps, so 300
    /// is stored as 44.
    /// </summary>
    public void AddPlayer(Player pPlayer)
    {
        if (pPlayer == null)
        {
            Debug.Log($"[player-system] Returning Error Null");
            return;
        }

        if (Players.ContainsKey(pPlayer.ActorNumber))
        {
            Debug.LogWarning($"[An attempt to Adding Player {pPlayer.NickName}] Has Been Blocked : Reason, Player already exists inside of Dictionary");
            return;
        }
        if (pPlayer.CustomProperties.ContainsKey("player"))
        {
            string nickName = (string)pPlayer.CustomProperties["player"];
            pPlayer.NickName = nickName;
            int rank = (int)pPlayer.CustomProperties["rank"];
            bool isDev = (bool)pPlayer.CustomProperties["isDev"];
            bool ready = (bool)pPlayer.CustomProperties["ready"];
            string MOTD = (string)pPlayer.CustomProperties["MOTD"];
            GUIDUnion skinRef = (GUIDUnion)pPlayer.CustomProperties["EmblemGUID"];

            Players.Add(pPlayer.ActorNumber, new RoomPlayer { Nickname = nickName, Rank = (byte)rank, IsDev = isDev, Player = pPlayer, Ready = ready, MOTD = MOTD, EmblemGUID = skinRef });


            // The profile arrives later, and the key check drops it if the player has left by
            // then.
            PlayFabDataStore.GetPublicProfile(pPlayer, (data) =>
           {
               if (Players.ContainsKey(pPlayer.ActorNumber))
               {
                   Players[pPlayer.ActorNumber].AssignFromDataPlayFab(data);
               }
           });

        }
    }
    public override void OnCreatedRoom()
    {
        // Seeds null placeholders for keys 0 through MaxPlayers - 1; OnPlayerEnteredRoom removes a
        // placeholder before adding under the same key.
        for (int i = 0; i < PhotonNetwork.CurrentRoom.MaxPlayers; i++)
        {
            Players.Add(i, null);
        }
    }
    public override void OnJoinedRoom()
    {
        // Adds every player already in the room, the local one included; AddPlayer skips any that
        // are already tracked.
        foreach (var item in PhotonNetwork.CurrentRoom.Players)
        {
            AddPlayer(item.Value);
        }
    }
    public override void OnMasterClientSwitched(Player newMasterClient)
    {
        // Clears the table without re-adding anyone.
        ResetCurrentPlayers();
    }
}
