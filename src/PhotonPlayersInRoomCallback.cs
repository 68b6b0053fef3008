using System;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;

/// <summary>
/// A Photon room callback that hands itself to a handler when it fires (see PhotonUtility.RegisterRoomCallback).
/// </summary>
public abstract class PhotonRoomCallback<T> : IInRoomCallbacks where T : PhotonRoomCallback<T>
{
    public Action<T> Handler;

    protected void Raise()
    {
        Handler?.Invoke((T)this);
    }

    public virtual void OnPlayerEnteredRoom(Player newPlayer)
    {
    }

    public virtual void OnPlayerLeftRoom(Player otherPlayer)
    {
    }

    public virtual void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {
    }

    public virtual void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
    {
    }

    public virtual void OnMasterClientSwitched(Player newMasterClient)
    {
    }
}

/// <summary>
/// Fires when a player enters or leaves the room, with the room's player count.
/// </summary>
public class PhotonPlayersInRoomCallback : PhotonRoomCallback<PhotonPlayersInRoomCallback>
{
    public int PlayerCount => PhotonNetwork.CurrentRoom != null ? PhotonNetwork.CurrentRoom.PlayerCount : 0;

    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        Raise();
    }

    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        Raise();
    }
}
