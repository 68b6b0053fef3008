using System;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;

public static partial class PNetwork
{
    /// <summary>
    /// The room the client is in; null outside a room.
    /// </summary>
    public static GameRoom CurrentRoom => PhotonNetwork.InRoom && PhotonNetwork.CurrentRoom != null ? new GameRoom(PhotonNetwork.CurrentRoom) : null;

    private static Action _onCreatedOrJoinedRoom;
    private static RoomCallbacks _callbacks;

    /// <summary>
    /// Raised when the client created or joined a room.
    /// </summary>
    public static event Action OnCreatedOrJoinedRoom
    {
        add
        {
            if (_callbacks == null)
            {
                _callbacks = new RoomCallbacks();
                PhotonNetwork.AddCallbackTarget(_callbacks);
            }
            _onCreatedOrJoinedRoom += value;
        }
        remove => _onCreatedOrJoinedRoom -= value;
    }

    /// <summary>
    /// Hears Photon's matchmaking callbacks; a created room is also joined, so joining raises the
    /// event once.
    /// </summary>
    private class RoomCallbacks : IMatchmakingCallbacks
    {
        public void OnFriendListUpdate(List<FriendInfo> friendList) { }
        public void OnCreatedRoom() { }
        public void OnCreateRoomFailed(short returnCode, string message) { }
        public void OnJoinedRoom() => _onCreatedOrJoinedRoom?.Invoke();
        public void OnJoinRoomFailed(short returnCode, string message) { }
        public void OnJoinRandomFailed(short returnCode, string message) { }
        public void OnLeftRoom() { }
    }
}
