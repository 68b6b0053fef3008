using System;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using RoomInfo = Photon.Realtime.RoomInfo;

public partial class MatchmakingHandler
{
    public Action<List<RoomInfo>> OnRoomsUpdated
    {
        get => _onRoomsUpdated;
        set => _onRoomsUpdated = value;
    }

    public event Action<bool> OnLobbyStateChanged
    {
        add => _onLobbyStateChanged += value;
        remove => _onLobbyStateChanged -= value;
    }

    /// <summary>
    /// Becoming the room source starts the connection, with the game's Photon settings in the region
    /// the game is connected to: master server first, then the lobby.
    /// </summary>
    public void OnSetAsRoomSource()
    {
        _instance = this;
        if (client == null)
        {
            client = new LoadBalancingClient();
            client.AddCallbackTarget(this);
        }
        if (client.InLobby)
        {
            state = RoomFetchState.UpdatingRooms;
            return;
        }
        state = RoomFetchState.ConnectingToMasterServer;
        AppSettings settings = PhotonNetwork.PhotonServerSettings.AppSettings.CopyTo(new AppSettings());
        settings.AppVersion = PhotonNetwork.AppVersion;
        settings.FixedRegion = PhotonNetwork.CloudRegion;
        client.ConnectUsingSettings(settings);
    }

    /// <summary>
    /// The own client is serviced each frame, as PUN services the main one.
    /// </summary>
    public void Update()
    {
        client?.Service();
    }

    public void OnConnected()
    {
    }

    public void OnConnectedToMaster()
    {
        state = RoomFetchState.ConnectingToLobby;
        client?.OpJoinLobby(null);
    }

    public void OnDisconnected(DisconnectCause cause)
    {
        state = RoomFetchState.Disconnected;
        retrievedInitialRooms = false;
        if (!exitingApplication)
        {
            _onLobbyStateChanged?.Invoke(false);
        }
    }

    public void OnRegionListReceived(RegionHandler regionHandler)
    {
    }

    public void OnCustomAuthenticationResponse(Dictionary<string, object> data)
    {
    }

    public void OnCustomAuthenticationFailed(string debugMessage)
    {
    }

    public void OnJoinedLobby()
    {
        state = RoomFetchState.UpdatingRooms;
        _onLobbyStateChanged?.Invoke(true);
    }

    public void OnLeftLobby()
    {
        state = RoomFetchState.ConnectingToLobby;
        _onLobbyStateChanged?.Invoke(false);
    }

    /// <summary>
    /// Hands the changed rooms on to the listeners; the first list marks the initial rooms as in.
    /// </summary>
    public void OnRoomListUpdate(List<RoomInfo> roomList)
    {
        retrievedInitialRooms = true;
        _onRoomsUpdated?.Invoke(roomList);
        _roomsListUpdated?.Invoke();
    }

    public void OnLobbyStatisticsUpdate(List<TypedLobbyInfo> lobbyStatistics)
    {
    }
}
