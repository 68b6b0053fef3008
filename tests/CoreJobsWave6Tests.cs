using System.Reflection;
using FMODUnity;
using Photon.Pun;
using SYSALIN.Client.Audio;
using UnityEngine;
using Xunit;

/// <summary>
/// SYSALIN core's jobs of issue 43, second pass: each further gap, from the job's entry.
/// </summary>
[Collection("Engine")]
public class CoreJobsWave6Tests
{
    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    /// <summary>
    /// Job 29: the mix's jetpack parameter follows the local player as it leaves the ship with its
    /// jetpack on and boards again with it off.
    /// </summary>
    [Fact]
    public void J29TheJetpackMixFollowsTheLocalPlayerLeavingAndBoardingTheShip()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var mix = new GameObject("Mix");
        mix.SetActive(false);
        var snapshots = mix.AddComponent<SnapshotController>();
        foreach (var trigger in new[] { "airLossParameterTrigger", "inSpaceParameterTrigger", "controllingTurretTrigger", "jetpackParameterTrigger" })
        {
            SetField(snapshots, trigger, mix.AddComponent<StudioGlobalParameterTrigger>());
        }
        SetField(snapshots, "inGameMenuSnapshotEmitter", mix.AddComponent<StudioEventEmitter>());
        mix.SetActive(true);
        var jetpack = (StudioGlobalParameterTrigger)typeof(SnapshotController).GetField("jetpackParameterTrigger", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(snapshots);
        var platform = new GameObject("CrewShip").AddComponent<SYSALIN.Game.GamePlatform>();
        GameDatabase.I.platformDefinition.gamePlatform = platform;
        var playerObject = new GameObject("LocalPlayer");
        playerObject.AddComponent<PhotonView>();
        var hud = new GameObject("Hud").AddComponent<SYSALIN.Game.Player.LocalPlayerHudReference>();
        hud.OxygenCanvasParent = hud.gameObject.AddComponent<Canvas>();
        var player = playerObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player._hudReference = hud;
        playerObject.AddComponent<SYSALIN.Client.Player.Interactions.EvaHandler>();
        playerObject.transform.SetParent(platform.transform);
        Engine.RunFrames(3);

        player.EquipJetpack();
        playerObject.transform.SetParent(null);
        Engine.RunFrames(2);
        Assert.Equal(1f, jetpack.Value);

        player.UnequipJetpack();
        playerObject.transform.SetParent(platform.transform);
        Engine.RunFrames(2);
        Assert.Equal(0f, jetpack.Value);
        GameDatabase.I.platformDefinition.gamePlatform = null;
    }
}
