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
}
