using Photon.Pun;
using SYSALIN.Ship.TargetLocking;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 20 of the ship and space part (sysalin-ship-space-game), each from its entry.
/// </summary>
[Collection("Engine")]
public class ShipJobsEarlyTests
{
    /// <summary>
    /// The crew's ship with its target-lock component, as the ship prefab holds it.
    /// </summary>
    static PlayerControlledShip MakePlayerShip(out TargetLockComponent locks)
    {
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        ship.faction = 2;
        var lockObject = new GameObject("TargetLocks");
        lockObject.transform.SetParent(shipObject.transform);
        lockObject.AddComponent<PhotonView>();
        locks = lockObject.AddComponent<TargetLockComponent>();
        return ship;
    }

    static SpaceCraft MakeEnemy(string name, Vector3 position, int viewId)
    {
        var enemyObject = new GameObject(name);
        enemyObject.transform.position = position;
        enemyObject.AddComponent<PhotonView>().ViewID = viewId;
        var enemy = enemyObject.AddComponent<SpaceCraft>();
        enemy.faction = 3;
        enemy.isTargetable = true;
        return enemy;
    }

    // Job 20: the HUD's lock toggles a target into the next free slot, a second target takes the
    // next slot, and toggling the first again releases it.
    [Fact]
    public void TargetLockToggleFillsSlotsInOrderAndReleasesOnSecondToggle()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        MakePlayerShip(out var locks);
        var first = MakeEnemy("Raider", new Vector3(0, 0, 100), 2001);
        var second = MakeEnemy("Scout", new Vector3(0, 0, 200), 2002);
        Engine.RunFrames(2);
        TargetLock changed = null;
        locks.TargetLockChanged += l => changed = l;

        locks.ToggleTargetLock(first);
        Assert.Same(first, locks.TargetLocks[0].TargetObject);
        Assert.Same(locks.TargetLocks[0], changed);
        locks.ToggleTargetLock(second);
        Assert.Same(second, locks.TargetLocks[1].TargetObject);
        Assert.Equal(2, locks.GetLockAmount());
        Assert.Same(first, locks.GetFirstValidMissileTarget());

        locks.ToggleTargetLock(first);
        Assert.Equal(TargetLockState.Empty, locks.TargetLocks[0].State);
        Assert.False(locks.IsTargetLocked(first));
        Assert.Same(second, locks.GetFirstValidMissileTarget());
    }
}
