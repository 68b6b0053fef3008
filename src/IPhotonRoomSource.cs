using System;
using System.Collections.Generic;
using Photon.Realtime;

/// <summary>
/// A source of Photon room lists: it reports rooms through a settable callback and lobby changes
/// through an event, and is told when it is set as the source.
/// </summary>
public interface IPhotonRoomSource
{
    public Action<List<RoomInfo>> OnRoomsUpdated { get; set; }

    public event Action<bool> OnLobbyStateChanged;

    public void OnSetAsRoomSource();
}
