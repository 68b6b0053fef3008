using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Ui-code-client-root jobs 27 to 52 swept again, each from the entry the engine or the player
/// reaches: the void-jump flow, run statistics, ship stations and the rest left open.
/// </summary>
[Collection("Engine")]
public class UiLateWave4Tests
{
    /// <summary>
    /// Job 44: the crew ship's jump system setting its exit vector puts the ship on autopilot: the
    /// ship keeps the state, and a scenario condition waiting for the autopilot is met, and unmet
    /// again once the vector is cleared.
    /// </summary>
    [Fact]
    public void TheCrewShipsExitVectorMeetsTheAutopilotCondition()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 4401;
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        var jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        jumpSystem.PlayerShip = ship;
        shipObject.SetActive(true);
        var autopilot = new PlayerShipVoidJumpState { JumpState = (int)VoidJumpStateKind.Autopilot, classifierOwner = ScriptableObject.CreateInstance<ClassifierData>() };
        autopilot.Activate();

        jumpSystem.ExitVectorSet(true);
        Assert.IsType<VoidJumpTravellingUnstable>(ship.CurrentVoidJumpState);
        Assert.True(autopilot.IsTrue);

        jumpSystem.ExitVectorSet(false);
        Assert.False(autopilot.IsTrue);
        autopilot.Deactivate(true);
    }
}
