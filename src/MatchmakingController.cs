/*
 * Holds matchmaking state as public fields: a static instance, two callbacks, room info and
 * matchmaking rooms keyed by string, the latest filtered results and a room source.
 */
using System;
using System.Collections.Generic;

public class MatchmakingController {
    public static MatchmakingController _instance;
    public Action _roomsListUpdated;
    public Action _onInitialRoomsRetrieved;
    public Dictionary<string, Photon.Realtime.RoomInfo> _cachedRoomsInfos;
    public Dictionary<string, MatchmakingRoom> _cachedMatchmakingRooms;
    public RoomResults _latestRoomResults;
    public IPhotonRoomSource _photonRoomSource;
    public static int SimulatedDebugRooms;
    public MatchmakingRoom _privateRoomTemplate;
    public bool _previousSamePlatformToggle;

    /// <summary>
    /// Groups one filtering pass: filtered and private room lists plus public and joinable counts.
    /// </summary>
    public class RoomResults {
        public Dictionary<string, int> filteredRoomsMap;
        public List<MatchmakingRoom> filteredRooms;
        public List<MatchmakingRoom> privateRooms;
        public int PublicRooms;
        public int JoinableRooms;
    }
}
