using Photon.Pun;
using SYSALIN.Client.Player.Interactions;
using UnityEngine;
using Xunit;

/// <summary>
/// SYSALIN core's jobs of issue 50, each through its mended gap, from the job's entry.
/// </summary>
[Collection("Engine")]
public class CoreIssue50Tests
{
    /// <summary>A local player as the player prefab holds it.</summary>
    static SYSALIN.Game.Player.LocalPlayer LocalPlayer()
    {
        new GameObject("Gameplay").AddComponent<SYSALIN.Game.GameplayManager>();
        var playerObject = new GameObject("LocalPlayer");
        playerObject.SetActive(false);
        playerObject.AddComponent<PhotonView>();
        var locomotion = playerObject.AddComponent<CustomCharacterLocomotion>();
        playerObject.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        playerObject.SetActive(true);
        return player;
    }

    /// <summary>
    /// Job 27: a HUD gizmo hidden at a terminal hides while the local player's mode is at the
    /// terminal and shows again when the player leaves it.
    /// </summary>
    [Fact]
    public void J27AHudGizmoFollowsTheLocalPlayersInteractionMode()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var player = LocalPlayer();
        var hud = new GameObject("IncomingDamage");
        hud.SetActive(false);
        var gizmo = hud.AddComponent<SYSALIN.Client.Player.HUD.HUD_PlayerIncomingDamage>();
        gizmo.gizmoGroup = new GameObject("Overlays");
        gizmo.disabledModes = InteractionMode.TerminalScreen;
        hud.SetActive(true);
        Engine.RunFrames(1);
        Assert.True(gizmo.gizmoGroup.activeSelf);

        player.InteractionState.ActivateMode(InteractionMode.TerminalScreen);
        Assert.False(gizmo.gizmoGroup.activeSelf);

        player.InteractionState.DeactivateMode(InteractionMode.TerminalScreen);
        Assert.True(gizmo.gizmoGroup.activeSelf);
    }
}
