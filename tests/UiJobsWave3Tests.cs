using Photon.Pun;
using UnityEngine;
using Xunit;

/// <summary>
/// UI jobs, third wave: hosting a Photon room.
/// </summary>
public class UiJobsWave3Tests
{
    // Job 6: hosting asks PhotonService for a room; the room is created with the host's choices
    // (private: hidden from the lobby, six players, named after the host) and the promise settles
    // once the service has joined it.
    [Fact]
    public void HostingAPrivateRoomCreatesItHiddenAndSettlesOnceJoined()
    {
        Engine.Reset();
        var service = new GameObject("PhotonService").AddComponent<PhotonService>();
        service.timeBetweenReconnects = 60f;
        PhotonNetwork.ConnectUsingSettings();
        Engine.RunFrames(3);
        PhotonNetwork.NickName = "Host";

        bool created = false;
        service.CreateRoom(false, true).Then(() => created = true);
        Assert.True(ConnectingVisual.Instance.isHosting);
        Engine.RunFrames(3);

        Assert.True(created);
        Assert.True(PhotonNetwork.InRoom);
        Assert.False(PhotonNetwork.CurrentRoom.IsVisible);
        Assert.True(service.GetCurrentRoomPrivate());
        Assert.Equal(6, service.GetCurrentPlayerLimit());
        Assert.StartsWith("Host-", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(PhotonNetwork.CurrentRoom.Name, service.GetCurrentRoomName());
        Assert.Equal(PhotonNetwork.CurrentRoom.Name, AdventureRoomManager.Instance.CurrentRoom.Server);
        Assert.False(ConnectingVisual.Instance.IsShown);
        Assert.True(Main.photonReady);
    }
}
