using Gameplay.Carryables;
using Photon.Pun;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 46: the jobs of shared/jobs/ui-code-client-root.md, each from its entry.
/// </summary>
[Collection("Engine")]
public class UiJobsWave5Tests
{
    /// <summary>
    /// Job 14, voice chat: the bootstrap in a room starts Vivox, makes its adapter the voice
    /// service, publishes the local cloud ID and joins; the self-mute then reaches the room.
    /// </summary>
    [Fact]
    public void TheVoiceBootstrapJoinsTheRoomsVoiceAndTheSelfMuteReachesTheRoom()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var voip = new GameObject("Voip").AddComponent<VoipBoostrap>();
        Engine.RunFrames(2);

        Assert.Same(voip.adapter, VoipService.Instance);
        Assert.Equal(IVoipService.VoiceChatConnectionState.Connected, VoipService.Instance.Status);
        Assert.NotNull(ThisPlayer.cloudID);
        Assert.Equal(ThisPlayer.AudioChannel, voip.adapter.AudioChannel);

        VoipService.Instance.MuteSelf(true);
        Assert.True(VoipService.Instance.IsMutedSelf);
        Assert.Equal(true, PhotonNetwork.LocalPlayer.CustomProperties[VivoxPhotonApplier.MICROPHONE_MUTE_PROPERTY]);
    }

    /// <summary>
    /// Job 52, on-screen debug lines: a line set twice shows its last value on the next GUI pass.
    /// </summary>
    [Fact]
    public void ADebugLineShowsItsLastValueOnScreen()
    {
        Engine.Reset();
        ScreenDebug.UpdateDebugLine("wave5-fps", 60);
        ScreenDebug.UpdateDebugLine("wave5-fps", 58);
        Engine.RunFrames(1);

        Assert.Contains("wave5-fps: 58", GUI.DrawnLabels);
        Assert.DoesNotContain("wave5-fps: 60", GUI.DrawnLabels);
    }

    /// <summary>
    /// Job 17, crew panel stats: the seat the local player takes marks the local player's sync
    /// only, not a crewmate's; getting up clears it.
    /// </summary>
    [Fact]
    public void ATakenSeatMarksOnlyTheSittingPlayersSync()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var bob = new Photon.Realtime.Player("Bob", 2, false);
        PhotonNetwork.CurrentRoom.AddPlayer(bob);
        var mine = Sync(PhotonNetwork.LocalPlayer.ActorNumber);
        var bobs = Sync(bob.ActorNumber);
        var seat = new GameObject("Seat");
        seat.SetActive(false);
        var view = seat.AddComponent<PhotonView>();
        view.OwnershipTransfer = OwnershipOption.Request;
        var chair = seat.AddComponent<TakeoverChair>();
        chair._playerCarryableCarrier = seat.AddComponent<Carrier>();
        seat.SetActive(true);
        Engine.RunFrames(1);

        chair.TrySitInChair();

        Assert.True(mine.InOtherChair.Value);
        Assert.False(bobs.InOtherChair.Value);
        Assert.Null(bobs.takenChair);
        chair.OnOwnerChange(null, PhotonNetwork.LocalPlayer);
        Assert.False(mine.InOtherChair.Value);
    }

    static CoopBuddyStatsSync Sync(int actor)
    {
        var go = new GameObject("Sync" + actor);
        go.AddComponent<PhotonView>().OwnerActorNr = actor;
        return go.AddComponent<CoopBuddyStatsSync>();
    }
}
