using Opsive.Shared.Events;
using Photon.Pun;
using UnityEngine;
using Xunit;

/// <summary>
/// The character's respawn: death is announced locally, then the respawn is sent to every client
/// through the character's PhotonView and announced on the character.
/// </summary>
public class CharacterRespawnTests
{
    [Fact]
    public void RespawnAnnouncesDeathThenRespawnThroughTheRoom()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        Assert.True(PhotonNetwork.InRoom);

        var character = new GameObject("Character");
        character.AddComponent<PhotonView>().ViewID = 1001;
        var monitor = character.AddComponent<CustomPunRespawnMonitor>();
        var events = new System.Collections.Generic.List<string>();
        EventHandler.RegisterEvent<bool>(character, "OnDeath", dead => events.Add("death"));
        EventHandler.RegisterEvent<object>(character, "OnRespawn", value => events.Add("respawn"));

        monitor.Respawn();

        Assert.Equal(new[] { "death", "respawn" }, events);
    }
}
