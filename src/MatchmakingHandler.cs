/*
 * Declares a Unity component that receives Photon lobby and connection callbacks and serves as a
 * room source. It keeps the client, rooms keyed by string, update callbacks and a fetch state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Photon.Realtime;
using RoomInfo = Photon.Realtime.RoomInfo;

public partial class MatchmakingHandler : MonoBehaviour, ILobbyCallbacks, IConnectionCallbacks, IPhotonRoomSource {
    public static MatchmakingHandler _instance;
    public Action _roomsListUpdated;
    public Action<List<RoomInfo>> _onRoomsUpdated;
    Action<bool> _onLobbyStateChanged;
    
    public Dictionary<string, MatchmakingRoom> rooms;
    public LoadBalancingClient client;
    public bool exitingApplication;
    public bool retrievedInitialRooms;
    public RoomFetchState state;

    /// <summary>
    /// Four fetch stages, declared from disconnected through updating rooms.
    /// </summary>
    public enum RoomFetchState {
        Disconnected,
        ConnectingToMasterServer,
        ConnectingToLobby,
        UpdatingRooms
    }
}
