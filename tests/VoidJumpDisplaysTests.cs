using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The void-jump displays joined to the ship's void jump system: the flow HUD (UI job 44), the
/// threat panel (UI job 18), the tunnel (UI job 44) and the ship's lights (core J25).
/// </summary>
[Collection("Engine")]
public class VoidJumpDisplaysTests
{
    /// <summary>
    /// A ship with its jump system on a two-sector route, as the scene holds it.
    /// </summary>
    private static VoidJumpSystem MakeShip(out PlayerControlledShip ship, int viewId)
    {
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = viewId;
        ship = shipObject.AddComponent<PlayerControlledShip>();
        var jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        jumpSystem.PlayerShip = ship;
        shipObject.SetActive(true);
        GameSessionDataManager.ActiveSession = new GameSessionDataManager.SessionData();
        var sectors = GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors;
        sectors.Add(jumpSystem.FromSector = new GameSessionSector("Here", 0));
        var destination = new GameSessionSector("Destination", 1);
        var star = new GameObject("Star");
        star.AddComponent<PhotonView>();
        destination.mainObject = star.AddComponent<OrbitObject>();
        sectors.Add(destination);
        return jumpSystem;
    }

    // Job 44: the course plotted by RPC shows the jump panel with the target and moves the guide
    // from the astral map to the lever; the jump under way marks the terminal in use.
    [Fact]
    public void ThePlottedCourseAndTheJumpLeadTheVoidJumpFlow()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var jumpSystem = MakeShip(out _, 3401);
        new GameObject("Status").AddComponent<Status>();
        var hud = new GameObject("VoidJumpFlow");
        hud.SetActive(false);
        hud.AddComponent<UIDocument>().visualTreeAsset = VisualTreeAsset.Load("src/VoidJumpFlow.uxml");
        var flow = hud.AddComponent<VoidJumpFlow>();
        flow.AstralMapMarker = new GameObject("AstralMap").AddComponent<FlowMarker>();
        flow.VoidJumpLeverMarker = new GameObject("Lever").AddComponent<FlowMarker>();
        hud.SetActive(true);
        Engine.RunFrames(1);

        InteractionManager.SingleInstance.InteractionMode = InteractionMode.VirtualRealityMechNav;
        Assert.True(flow.AstralMapMarker.enabled);
        Assert.False(flow.VoidJumpLeverMarker.enabled);

        jumpSystem.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), RpcTarget.All, 1);
        Assert.Equal("Destination", flow.targetSector.SectorName);
        Assert.False(flow.AstralMapMarker.enabled);
        Assert.True(flow.VoidJumpLeverMarker.enabled);
        Assert.True(flow.uiController.IsShown);
        Assert.Equal(Visibility.Visible, flow.uiController.root.style.visibility.value);

        jumpSystem.EnterVoid();
        Engine.RunFrames(60 * 4);
        Assert.IsType<VoidJumpTravellingStable>(jumpSystem.ActiveState);
        Assert.True(flow.terminalInUse);
    }
}
