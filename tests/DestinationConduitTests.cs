using Gameplay.Power;
using Gameplay.Ship.VoidJump;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using Xunit;

/// <summary>
/// Ship jobs 1-20: the void drive's destination as the pilot's choice reaches the
/// jump system, and the power grid switched on after its conduits are laid.
/// </summary>
[Collection("Engine")]
public class DestinationConduitTests
{
    // Job 1: the destination the pilot chooses (the SetDestinationSector RPC) is stored only for
    // a sector of the route (and its void sector); the jump then leads to it.
    [Fact]
    public void TheChosenDestinationIsTakenOnlyFromASectorAndWithinTheRoute()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        SectorController.ExitSector();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 3401;
        var jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        shipObject.SetActive(true);
        var here = new GameSessionSector("Here", 0);
        var there = new GameSessionSector("There", 1);
        GameSessionDataManager.ActiveSession = new GameSessionDataManager.SessionData();
        var route = GameSessionDataManager.ActiveSession.Route;
        route.SectorCollection.Sectors.Add(here);
        route.SectorCollection.Sectors.Add(there);
        route.SectorCollection.VoidSectors.Add(new GameSessionSector("Void Here", 0) { SectorType = SectorTypes.Void });
        route.SectorCollection.VoidSectors.Add(new GameSessionSector("Void There", 1) { SectorType = SectorTypes.Void });
        try
        {
            SectorController.EnterSector(here);
            jumpSystem.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), RpcTarget.All, 5);
            Assert.Equal(0, route.DestinationSectorIndex);

            jumpSystem.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), RpcTarget.All, 1);
            Assert.Equal(1, route.DestinationSectorIndex);
            Assert.Same(there, jumpSystem.DestinationSector);
        }
        finally
        {
            SectorController.ExitSector();
        }
    }

    // Job 4: a conduit and a drain laid while the grid is off hear the grid switched on: the
    // conduit passes power and the drain may turn on; switched off and on again, the same holds.
    [Fact]
    public void AConduitLaidBeforeTheGridIsOnIsPoweredWhenTheGridComesOn()
    {
        Engine.Reset();
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectToSystem(system);
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        var drain = new GameObject("Lights").AddComponent<PowerDrain>();
        drain.PowerWanted = new ModifiableInt(4);
        drain.ConnectToPowerSystem(propagator);
        Assert.False(drain.CanTurnOn());

        system.RequestPowerChange(true);
        Assert.True(propagator.IsPowered());
        Assert.True(drain.CanTurnOn());

        system.RequestPowerChange(false);
        Assert.False(drain.CanTurnOn());
        system.RequestPowerChange(true);
        Assert.True(drain.CanTurnOn());
    }
}
