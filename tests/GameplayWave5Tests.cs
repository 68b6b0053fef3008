using System.Collections.Generic;
using Gameplay.TacticalTargeting;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Ship.Scanning;
using UI.ObjectMarker;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs of issue 45 from their entries: the mended gaps of the scan lock, the gates,
/// defects, enhancements, atmosphere, quests, NPC volleys and jumps, the chat and the wheel.
/// </summary>
[Collection("Engine")]
public class GameplayWave5Tests
{
    // Job 9: a finished scan keeps running each frame the button is held, yet locks its target
    // into one slot only.
    [Fact]
    public void AHeldFinishedScanLocksItsTargetOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>().faction = 2;
        var lockObject = new GameObject("TargetLocks");
        lockObject.transform.SetParent(shipObject.transform);
        lockObject.AddComponent<PhotonView>();
        var locks = lockObject.AddComponent<SYSALIN.Ship.TargetLocking.TargetLockComponent>();
        var helm = new GameObject("Helm");
        helm.transform.SetParent(shipObject.transform);
        var scannerObject = new GameObject("Scanner");
        scannerObject.AddComponent<PhotonView>();
        var scanner = scannerObject.AddComponent<ScanComponent>();
        var nodeObject = new GameObject("Wreck");
        nodeObject.AddComponent<PhotonView>().ViewID = 2101;
        var target = nodeObject.AddComponent<ScanNode>();
        target.faction = 3;
        target.isTargetable = true;
        Engine.RunFrames(2);
        var marker = new OrbitObjectMarker { AssociatedOrbitObject = target, Affiliation = ObjectMarkerData.EAffiliation.Neutral };
        new TacticalLock
        {
            targetLockComponent = locks,
            helm = helm.AddComponent<SYSALIN.Ship.Modules.Helm>(),
            lockingTargets = ObjectMarkerData.EAffiliation.Neutral,
            lookedMarker = marker,
        }.AbilityStarted();
        var scan = new TacticalScan
        {
            scanComponent = scanner,
            lookedMarker = marker,
            ScanningLoopReference = FMODUnity.EventReference.Find("event:/SFX/ScanLoop"),
            ScanSuccesReference = FMODUnity.EventReference.Find("event:/SFX/ScanSuccess"),
        };

        scan.ActionPerformed(default);
        Engine.RunFrames(160);
        for (int i = 0; i < 5; i++)
            scan.Update();

        Assert.Equal(1, locks.GetLockAmount());
    }

    // Job 12: a two-input gate's output follows its operator as its inputs change, and so does
    // the value it controls (a diode's).
    [Fact]
    public void AGateOutputFollowsItsOperator()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var gateObject = new GameObject("XorGate");
        gateObject.SetActive(false);
        gateObject.AddComponent<PhotonView>();
        var gate = gateObject.AddComponent<Gameplay.SpacePlatforms.TwoToOneBoolOperator>();
        gate.Operator = Gameplay.SpacePlatforms.TwoToOneBoolOperator.BoolOperator.XOR;
        gate.InputA = false;
        gate.InputB = false;
        gate.Output = false;
        ChangeResponsiveBool diode = false;
        gate.OutputControlledValue = new MemberReference<ChangeResponsiveBool>(diode);
        gateObject.SetActive(true);
        Engine.RunFrames(1);

        gate.InputA.value = true;
        Assert.True(gate.Output.value);
        Assert.True(diode.value);
        gate.InputB.value = true;
        Assert.False(gate.Output.value);
        gate.Operator = Gameplay.SpacePlatforms.TwoToOneBoolOperator.BoolOperator.AND;
        gate.InputA.value = false;
        gate.InputA.value = true;
        Assert.True(gate.Output.value);
        Assert.True(diode.value);
    }
}
