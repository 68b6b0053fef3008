using System;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.Events;

/// <summary>
/// The lobby's player services: blocks, reports, profiles, host lookups and the player changes
/// the lobby follows (nickname, cosmetics).
/// </summary>
public class GamesNetworkManager
{
    private static GamesNetworkManager _instance;

    public static GamesNetworkManager Instance => _instance ??= new GamesNetworkManager();

    /// <summary>
    /// Raised with the player whose actions menu opened.
    /// </summary>
    public readonly UnityEvent<Player> OnActionMenuOpened = new UnityEvent<Player>();

    private readonly HashSet<string> blocked = new HashSet<string>();
    public readonly List<Player> ReportedPlayers = new List<Player>();
    public Player OpenedProfile { get; private set; }

    /// <summary>
    /// The user ID the local player shows to the others; empty hides it.
    /// </summary>
    public string PlayerFacingUserID { get; private set; } = string.Empty;

    public bool LocalPlayFabIsBlocked(string playFabId) => playFabId != null && blocked.Contains(playFabId);

    /// <summary>
    /// Calls back now with the player (their nickname as known).
    /// </summary>
    public void CallOnNickNameChanged(Player player, Action<Player> callback) => callback?.Invoke(player);

    public void CallOnCosmeticChanged(Player player, Action<Player> callback) => callback?.Invoke(player);

    public void CallCosmeticProjectionColorChanged(Player player, Action<Player> callback) => callback?.Invoke(player);

    /// <summary>
    /// Runs the action once the block list is known (it is kept here, so at once).
    /// </summary>
    public void CallInGroupBlockList(Action action) => action?.Invoke();

    public void CallGetRoomHostPlayer(Action<Player> callback)
    {
        if (PhotonNetwork.CurrentRoom != null)
            callback?.Invoke(PhotonNetwork.MasterClient);
    }

    public void CallReportPlayer(Player player)
    {
        if (player != null && !ReportedPlayers.Contains(player))
            ReportedPlayers.Add(player);
    }

    /// <summary>
    /// Blocks the player; the callback gets success and whether they are now blocked.
    /// </summary>
    public void CallBlockPlayer(string playFabId, Action<bool, bool> callback, Action<string> onError)
    {
        if (string.IsNullOrEmpty(playFabId))
        {
            onError?.Invoke("No player to block");
            return;
        }

        blocked.Add(playFabId);
        callback?.Invoke(true, true);
    }

    public void CallUnBlockPlayer(Player player)
    {
        player?.GetPlayFabID(id => blocked.Remove(id));
    }

    public void CallOpenPlayerProfile(Player player) => OpenedProfile = player;

    public void SetPlayerFacingUserID(string userID, Action onDone)
    {
        PlayerFacingUserID = userID ?? string.Empty;
        onDone?.Invoke();
    }
}
