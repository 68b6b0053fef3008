/*
 * Tests for rebuilding a game session from preserved quest data and for the player ship's defect
 * and shield components. Each test starts from Engine.Reset, so nothing carries over from earlier
 * tests in the shared "Engine" collection. Components are added to inactive objects and configured
 * there, then the object is activated, so Unity's activation callbacks already see the configured
 * fields. Engine.RunFrames then advances time. Two helpers build the inputs: MakeDefect gives a
 * defect a chosen number of empty stages, and PreservedSession gives a session three sectors plus
 * a preserved quest that names the sector in play and the cleared sectors.
 */
using System.Collections.Generic;
using Gameplay.Defects;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Ship.Shield;
using UnityEngine;
using Xunit;

/// <summary>
/// The session's sectors restored from a preserved quest, and the player ship in play: its defects breaking and being repaired, and its shield segments
/// taking hits and recharging.
/// </summary>
[Collection("Engine")]
public class SessionShipTests
{
    /// <summary>
    /// The stage count sets the highest stage index the escalation tests can reach, which is stages
    /// - 1. For example, 3 stages top out at index 2.
    /// </summary>
    private static Defect MakeDefect(GameObject go, int stages)
    {
        var defect = go.AddComponent<Defect>();
        defect.defectStages = new List<DefectStage>();
        for (int i = 0; i < stages; i++)
        {
            defect.defectStages.Add(new DefectStage());
        }
        return defect;
    }

    /// <summary>
    /// Exactly three additional sectors are created, so only sector ids 0 to 2 exist. The current
    /// and completed ids are copied into the preserved quest unchecked, which lets tests pass ids
    /// outside that range.
    /// </summary>
    private static GameSession PreservedSession(int currentSector, params int[] completed)
    {
        var session = new GameSession();
        session.AdditionalSectors = new List<ScriptableObjectRef> { new ScriptableObjectRef(), new ScriptableObjectRef(), new ScriptableObjectRef() };
        session.preservedQuestData = new PreservedQuest
        {
            QuestAsset = new GUIDUnion(4711L),
            Seed = 7,
            CurrentSector = currentSector,
            CompletedSectors = new List<PreservedQuest.CompletedSector>()
        };
        foreach (int id in completed)
        {
            session.preservedQuestData.CompletedSectors.Add(new PreservedQuest.CompletedSector { SectorId = id });
        }
        return session;
    }

    [Fact]
    public void APreservedQuestRestoresItsClearedSectorsAndTheSectorInPlay()
    {
        Engine.Reset();
        // Sector 2 is in play and sectors 0 and 1 are cleared. After loading, all three sectors
        // are available, only the first two are clear, the active index is 2, and the seed 7 is
        // carried over.
        var session = PreservedSession(2, 0, 1);
        session.LoadPreservedData();

        Assert.Equal(3, session.AvailableSectors.Count);
        Assert.True(session.AvailableSectors[0].IsClear);
        Assert.True(session.AvailableSectors[1].IsClear);
        Assert.False(session.AvailableSectors[2].IsClear);
        Assert.Equal(2, session.ActiveSector.SectorIndex);
        Assert.Equal(7, session.Seed);
    }

    [Fact]
    public void AMissingSectorInPlayFallsBackToTheFirstAndAnUnknownClearedSectorThrows()
    {
        Engine.Reset();
        // Sector 9 is not among the three, so the active sector id falls back to 0 while cleared
        // sector 1 is still applied. A cleared id of 5 throws KeyNotFoundException instead of
        // being ignored.
        var session = PreservedSession(9, 1);
        session.LoadPreservedData();
        Assert.Equal(0, session.ActiveSectorId);
        Assert.True(session.AvailableSectors[1].IsClear);

        Assert.Throws<KeyNotFoundException>(() => PreservedSession(0, 5).LoadPreservedData());
    }

    [Fact]
    public void TheDefectSystemActivatesAnInactiveDefectOnlyBelowItsMaximum()
    {
        Engine.Reset();
        var shipObject = new GameObject("Ship");
        // The ship stays inactive until its PhotonView and DefectSystem are wired, and it is
        // activated at the end of setup.
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        var first = MakeDefect(new GameObject("Conduit"), 2);
        var second = MakeDefect(new GameObject("Reactor"), 2);
        var system = shipObject.AddComponent<DefectSystem>();
        system.AvailableDefects = new List<Defect> { first, second };
        // Two defects are available but the maximum is 1. The first random activation takes the
        // count to 1, a second without override leaves it at 1, and an override takes it to 2.
        system.maxDefectAmount = 1;
        var changed = new List<Defect>();
        system.OnDefectStateChanged += d => changed.Add(d);
        shipObject.SetActive(true);
        Engine.RunFrames(1);

        system.ActivateRandomDefect(false);
        Assert.Equal(1, system.ActiveDefectAmount);
        // Which defect gets activated is random, so the test finds it through HasBeenActivated. It
        // must start at stage 0 and be the only one reported by OnDefectStateChanged.
        var active = first.HasBeenActivated ? first : second;
        Assert.Equal(0, active.activeStageIndex);
        Assert.Equal(new[] { active }, changed);

        // At the maximum only an override activates another.
        system.ActivateRandomDefect(false);
        Assert.Equal(1, system.ActiveDefectAmount);
        system.ActivateRandomDefect(true);
        Assert.Equal(2, system.ActiveDefectAmount);
    }

    [Fact]
    public void PuzzleFailuresEscalateUpToTheLastStageAndSuccessesStepBackToAFullRepair()
    {
        Engine.Reset();
        var defect = MakeDefect(new GameObject("Hull breach"), 3);
        Engine.RunFrames(1);
        bool repaired = false;
        defect.Repaired = new UnityEngine.Events.UnityEvent();
        defect.Repaired.AddListener(() => repaired = true);
        defect.StartDefectRepair();

        // With 3 stages, each failure raises the index by one until it stops at the last index, 2.
        // The third failure therefore leaves it at 2.
        defect.OnCrypticFail(null);
        defect.OnCrypticFail(null);
        defect.OnCrypticFail(null);
        Assert.Equal(2, defect.activeStageIndex);
        Assert.True(defect.IsAtMaxStage);

        // Successes step back one stage at a time: 2 to 1, then 1 to 0, with the defect still
        // active. Only a success at index 0 raises Repaired and clears HasBeenActivated.
        defect.OnCrypticSuccess(null);
        Assert.Equal(1, defect.activeStageIndex);
        Assert.True(defect.HasBeenActivated);
        defect.OnCrypticSuccess(null);
        Assert.False(repaired);
        defect.OnCrypticSuccess(null);
        Assert.True(repaired);
        Assert.Equal(0, defect.activeStageIndex);
        Assert.False(defect.HasBeenActivated);
    }

    // A puzzle failed at the last stage keeps the defect's panel a target of that stage, so the
    // repair can be tried again.
    [Fact]
    public void APuzzleFailedAtTheLastStageKeepsThePanelToTryAgain()
    {
        Engine.Reset();
        var defect = MakeDefect(new GameObject("Coolant leak"), 2);
        defect.clicker = new GameObject("Panel").AddComponent<SYSALIN.Client.Ship.Interactions.ClickerInteractable>();
        Engine.RunFrames(1);
        defect.StartDefectRepair();

        defect.OnCrypticFail(null);
        defect.OnCrypticFail(null);

        Assert.True(defect.IsAtMaxStage);
        Assert.True(defect.GetActiveStage().clickerInteraction.CheckTarget(defect.clicker.gameObject));
    }

    [Fact]
    public void AShieldSegmentCollapsesUnderAHitAndRechargesOnlyAfterTheDelay()
    {
        Engine.Reset();
        var go = new GameObject("Front shield");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var shield = go.AddComponent<ShieldDamagable>();
        // As the segment prefab holds it: its hull points match its absorption.
        shield.maxAbsorption = 100f;
        shield.MaxHitPoints = new ModifiableFloat(100f);
        shield.RechargeSpeed = new ModifiableFloat(0f);
        shield.RechargeDelay = new ModifiableFloat(0f);
        shield.Absorption = new ModifiableFloat(0f);
        var collapses = new List<bool>();
        shield.ShieldHit += (type, point, rotation, collapsed) => collapses.Add(collapsed);
        var toggles = new List<bool>();
        shield.ShieldStateChanged += toggles.Add;
        go.SetActive(true);
        Engine.RunFrames(1);
        Assert.True(shield.IsShieldStateActive);
        Assert.Equal(100f, shield.Hull.Hp);

        // Each hit does 60 against 100 points. The first leaves 40 and reports no collapse, the
        // second reaches 0 and reports a collapse. The third hits a collapsed segment and adds no
        // entry.
        shield.ApplyHitDamage(60f, null, null, Vector3.zero, Quaternion.identity);
        shield.ApplyHitDamage(60f, null, null, Vector3.zero, Quaternion.identity);
        shield.ApplyHitDamage(60f, null, null, Vector3.zero, Quaternion.identity);
        Assert.Equal(new[] { false, true }, collapses);
        Assert.False(shield.IsShieldStateActive);

        // The default delay is 5 s: nothing comes back before it, all of it well after.
        Engine.RunFrames(240);
        Assert.Equal(0f, shield.Hull.Hp);
        Engine.RunFrames(600);
        Assert.Equal(100f, shield.Hull.Hp);
        Assert.True(shield.IsShieldStateActive);
        // Up, down and up again: each change of state is announced once.
        Assert.Equal(new[] { true, false, true }, toggles);
    }

    // The default speed is 20 points a second: one second past the 5 s delay gives back about 20.
    [Fact]
    public void AShieldSegmentRechargesItsSpeedEachSecond()
    {
        Engine.Reset();
        var go = new GameObject("Front shield");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var shield = go.AddComponent<ShieldDamagable>();
        shield.maxAbsorption = 100f;
        shield.MaxHitPoints = new ModifiableFloat(100f);
        shield.RechargeSpeed = new ModifiableFloat(0f);
        shield.RechargeDelay = new ModifiableFloat(0f);
        shield.Absorption = new ModifiableFloat(0f);
        go.SetActive(true);
        Engine.RunFrames(1);

        shield.ApplyHitDamage(60f, null, null, Vector3.zero, Quaternion.identity);
        // The hit leaves 40 points. After 360 frames the test expects about 60, which is the 20
        // regained in the second after the delay, with 5 points of margin either side.
        Engine.RunFrames(360);
        Assert.InRange(shield.Hull.Hp, 55f, 65f);
    }
}
