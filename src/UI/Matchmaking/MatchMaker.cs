using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

/// <summary>
/// The room browser's link to the network: the rooms listed in the connected region (heard from
/// the lobby's room list, or in a room from the active room source's), the region and its ping,
/// and joining a listed room or any room.
/// </summary>
public static partial class MatchMaker
{
    /// <summary>
    /// Above this ping (seconds) a room's cluster no longer counts as a good connection.
    /// </summary>
    public const float GREEN_CLUSTER_PING = 0.25f;

    /// <summary>
    /// Above this peak ping (seconds) a room no longer counts as a good connection.
    /// </summary>
    public const float GREEN_PEAK_PING = 0.2f;

    /// <summary>
    /// The rooms the lobby lists, as last heard.
    /// </summary>
    public static List<OpponentRoomInfo> matchmakingRooms = new List<OpponentRoomInfo>();

    private static LobbyListener _listener;

    /// <summary>
    /// The region this client is connected to: the known region of that code, else one made from
    /// the code and the current ping.
    /// </summary>
    public static Region CurrentRegion
    {
        get
        {
            string code = PhotonNetwork.CloudRegion ?? string.Empty;
            return PNetwork.AvailableRegions.Find(region => region.Code == code) ?? new Region(code, PhotonNetwork.GetPing());
        }
    }

    /// <summary>
    /// The cluster of the connected region: its code up to a '/'.
    /// </summary>
    public static string ServerClusterRegion
    {
        get
        {
            string code = PhotonNetwork.CloudRegion ?? string.Empty;
            int slash = code.IndexOf('/');
            return slash < 0 ? code : code.Substring(0, slash);
        }
    }

    /// <summary>
    /// The round trip to the connected cluster, in seconds.
    /// </summary>
    public static float PingTimes => PhotonNetwork.IsConnected ? PhotonNetwork.GetPing() / 1000f : 0f;

    /// <summary>
    /// The known regions in which at least one listed room is hosted.
    /// </summary>
    public static Region[] PopulatedRegions
    {
        get
        {
            var codes = new HashSet<string>(matchmakingRooms.Select(room => room.ServerRegionCode));
            return PNetwork.AvailableRegions.Where(region => codes.Contains(region.Code)).ToArray();
        }
    }

    /// <summary>
    /// A new room can be made while connected and ready and not already in a room.
    /// </summary>
    public static bool CanCreateNewRooms => PhotonNetwork.IsConnectedAndReady && !PhotonNetwork.InRoom;

    /// <summary>
    /// How many listed rooms are hosted in the connected region.
    /// </summary>
    public static int MyLocalRoomCount()
    {
        string code = CurrentRegion.Code;
        return matchmakingRooms.Count(room => room.ServerRegionCode == code);
    }

    /// <summary>
    /// The location text of the connected region, written as the room list writes each room's.
    /// </summary>
    public static string GetCurrentRegionName()
    {
        return $"Location:\n{Client.Game.RegionManager.GetClusterNameProper(ServerClusterRegion)} {CurrentRegion.Code}";
    }

    /// <summary>
    /// Orders rooms with a good connection (low cluster and peak ping) before the others; 0 when
    /// both are alike.
    /// </summary>
    public static int NetworkPerfPrefGreen(MatchmakingRoom a, MatchmakingRoom b)
    {
        return IsGreen(b).CompareTo(IsGreen(a));
    }

    private static bool IsGreen(MatchmakingRoom room)
    {
        return room != null && room.ClusterPingTime <= GREEN_CLUSTER_PING && room.PeakPing <= GREEN_PEAK_PING;
    }

    /// <summary>
    /// Joins any open room; as a join does (GSJoinExternalGame), the room the client is in is
    /// left first and the join follows once back on the master server; with no room open the
    /// player goes back to the room he left.
    /// </summary>
    public static void QuickJoin()
    {
        if (PhotonNetwork.InRoom)
        {
            PhotonNetwork.AddCallbackTarget(new QuickJoinOnMaster { roomLeft = PhotonNetwork.CurrentRoom });
            PhotonNetwork.LeaveRoom(false);
            return;
        }

        PhotonNetwork.JoinRandomRoom();
    }

    /// <summary>
    /// Joins the game of the listed room of this id, in the region the player chose.
    /// </summary>
    public static void JoinRoom(string roomUid)
    {
        if (!string.IsNullOrEmpty(roomUid))
        {
            SYSALIN.GameLoopStateMachine.GameStates.GSJoinExternalGame.Join(roomUid, UI.Matchmaking.MatchmakingManager.PendingRegion);
        }
    }

    /// <summary>
    /// Asks for the room list: the lobby is joined (it sends the list and its updates); a client in
    /// a room is in no lobby, so there a MatchmakingHandler, with its own client, is made the active
    /// room source.
    /// </summary>
    public static void RequestListOfRooms()
    {
        if (_listener == null)
        {
            _listener = new LobbyListener();
            PhotonNetwork.AddCallbackTarget(_listener);
        }

        if (PhotonNetwork.InRoom)
        {
            SetRoomSource(MatchmakingHandler._instance ? MatchmakingHandler._instance : new GameObject(nameof(MatchmakingHandler)).AddComponent<MatchmakingHandler>());
        }
        else if (PhotonNetwork.IsConnectedAndReady && !PhotonNetwork.InLobby)
        {
            PhotonNetwork.JoinLobby();
        }
    }

    /// <summary>
    /// Makes the source the matchmaking controller's active room source, its rooms kept as the
    /// lobby's are; the rooms heard before are forgotten, since its lobby sends its whole list.
    /// </summary>
    private static void SetRoomSource(IPhotonRoomSource source)
    {
        MatchmakingController controller = MatchmakingController._instance ??= new MatchmakingController();
        if (controller._photonRoomSource != source)
        {
            matchmakingRooms.Clear();
            controller._photonRoomSource = source;
            source.OnRoomsUpdated = _listener.OnRoomListUpdate;
            source.OnSetAsRoomSource();
        }
    }

    /// <summary>
    /// Asks for the list again; the listed rooms are kept, since a lobby (the client's own, or the
    /// room source's) sends its whole list only on joining it and after that only changes.
    /// </summary>
    public static void ForceRefreshOfRooms()
    {
        RequestListOfRooms();
    }

    /// <summary>
    /// Keeps matchmakingRooms as the lobby lists them: a lobby joined sends its whole list, so the
    /// rooms heard before are forgotten; then removed rooms go, others are replaced or added by
    /// name; the room the client is in is not one to join, so it goes too.
    /// </summary>
    private class LobbyListener : ILobbyCallbacks
    {
        public void OnJoinedLobby()
        {
            matchmakingRooms.Clear();
        }

        public void OnLeftLobby()
        {
            matchmakingRooms.Clear();
        }

        public void OnRoomListUpdate(List<RoomInfo> roomList)
        {
            string region = CurrentRegion.Code;
            foreach (RoomInfo info in roomList)
            {
                matchmakingRooms.RemoveAll(room => room.RoomUid == info.Name);
                if (!info.RemovedFromList && info.Name != PhotonNetwork.CurrentRoom?.Name)
                {
                    matchmakingRooms.Add(new OpponentRoomInfo(info, region));
                }
            }
        }

        public void OnLobbyStatisticsUpdate(List<TypedLobbyInfo> lobbyStatistics) { }
    }

    /// <summary>
    /// Goes back to the room left: joins it, or makes it again with its settings if it closed when
    /// the player left.
    /// </summary>
    public static void Rejoin(Room room)
    {
        PhotonNetwork.JoinOrCreateRoom(room.Name, new RoomOptions { MaxPlayers = room.MaxPlayers, IsVisible = room.IsVisible,
            CustomRoomProperties = room.CustomProperties, CustomRoomPropertiesForLobby = room.PropertiesListedInLobby }, TypedLobby.Default);
    }

    /// <summary>
    /// Joins any open room once back on the master server after leaving a room; when none is
    /// open, goes back to the room left (made again with its settings if it closed when the
    /// player left). Stops listening once the join is answered.
    /// </summary>
    private class QuickJoinOnMaster : IConnectionCallbacks, IMatchmakingCallbacks
    {
        public Room roomLeft;

        public void OnConnectedToMaster()
        {
            if (!PhotonNetwork.JoinRandomRoom())
                PhotonNetwork.RemoveCallbackTarget(this);
        }

        public void OnJoinedRoom() => PhotonNetwork.RemoveCallbackTarget(this);

        public void OnJoinRandomFailed(short returnCode, string message)
        {
            PhotonNetwork.RemoveCallbackTarget(this);
            Rejoin(roomLeft);
        }

        public void OnFriendListUpdate(List<FriendInfo> friendList) { }

        public void OnCreatedRoom() { }

        public void OnCreateRoomFailed(short returnCode, string message) { }

        public void OnJoinRoomFailed(short returnCode, string message) { }

        public void OnLeftRoom() { }

        public void OnConnected() { }

        public void OnDisconnected(DisconnectCause cause) { }

        public void OnRegionListReceived(RegionHandler regionHandler) { }

        public void OnCustomAuthenticationResponse(Dictionary<string, object> data) { }

        public void OnCustomAuthenticationFailed(string debugMessage) { }
    }
}

/// <summary>
/// Conversions of the room lists.
/// </summary>
public static class MatchMakerListExtensions
{
    /// <summary>
    /// Each entry turned by the given function into the form the lists show, in order.
    /// </summary>
    public static List<TOut> ConvertToSerializable<TIn, TOut>(this IEnumerable<TIn> source, Func<TIn, TOut> convert)
    {
        var result = new List<TOut>();
        if (source == null)
        {
            return result;
        }

        foreach (TIn item in source)
        {
            result.Add(convert(item));
        }

        return result;
    }
}
