using Code.Gameplay;
using Gameplay.SpacePlatforms;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using UnityEngine;
using Xunit;

/// <summary>
/// Left-out files brought in: the diode that follows a breaker (gameplay job 12) and the scenario
/// action gated on the current solar system (ship jobs 31-36).
/// </summary>
[Collection("Engine")]
public class LeftOutSmallFilesTests
{
    /// <summary>
    /// Job 12: a diode watching a switch's value flashes from its unavailable look and settles on the
    /// switched-on look once it turns on (off before).
    /// </summary>
    [Fact]
    public void AnObservingDiodeFlashesThenShowsTheBreakersState()
    {
        Engine.Reset();
        var observed = new ChangeResponsiveBool();
        var holder = new GameObject("DiodeHolder");
        holder.SetActive(false);
        var diode = new GameObject("Diode").AddComponent<Diode>();
        diode.setting = ScriptableObject.CreateInstance<DiodeSetting>();
        diode.transform.SetParent(holder.transform);
        var observer = holder.AddComponent<ChangeObservingDiode>();
        observer.InitializeChangeResponsiveBools(observed);
        observer.switchedOnColor = DiodeSetting.ColorState.Positive;
        observer.switchedOffColor = DiodeSetting.ColorState.Negative;
        observer.unavailableColor = DiodeSetting.ColorState.PowerOff;
        holder.SetActive(true);

        Engine.RunFrames(5);
        Assert.Same(diode, observer.diode);
        Engine.RunFrames(120);
        Assert.Equal(DiodeSetting.ColorState.Negative, diode.poweredColorState);

        observed.Value = true;
        Engine.RunFrames(2);
        Assert.NotEqual(DiodeSetting.ColorState.Positive, diode.poweredColorState);
        Engine.RunFrames(120);
        Assert.Equal(DiodeSetting.ColorState.Positive, diode.poweredColorState);
    }

    /// <summary>
    /// Ships 31-36: a criteria-gated scenario action runs its sub-action only while the client's
    /// sector lies in the chosen system (Is), or only outside it (Is Not).
    /// </summary>
    [Fact]
    public void ASolarSystemCriterionGatesItsActionOnTheClientsSystem()
    {
        Engine.Reset();
        var cluster = ScriptableObject.CreateInstance<StarCluster>();
        var home = ScriptableObject.CreateInstance<SolarSystem>();
        var away = ScriptableObject.CreateInstance<SolarSystem>();
        cluster.SolarSystems = new System.Collections.Generic.List<SolarSystem> { home, away };
        home.ParentStarCluster = away.ParentStarCluster = cluster;
        var definition = ScriptableObject.CreateInstance<Sector>();
        definition.ParentSolarSystem = home;
        GameSessionSector.ClientSector = new GameSessionSector("Home", 1) { Definition = definition };
        var hints = new GameObject("Hints").AddComponent<HintsController>();
        var criterion = new SolarSystemCriteria { isEqual = true, solarSystem = away };
        var action = new CriteriaBasedAction();
        action.Actions.Add(new CriteriaBasedAction.ActionEntry
        {
            InvocationCriteria = new System.Collections.Generic.List<ScenarioCriteria> { criterion },
            Action = new DisableHints { disableHints = true },
        });
        try
        {
            action.Invoke(null);
            Assert.False(hints.ForceDisableHints);

            criterion.solarSystem = home;
            action.Invoke(null);
            Assert.True(hints.ForceDisableHints);

            hints.ForceDisableHints = false;
            criterion.isEqual = false;
            action.Invoke(null);
            Assert.False(hints.ForceDisableHints);
        }
        finally
        {
            GameSessionSector.ClientSector = null;
        }
    }

    [Fact]
    public void ASynchedRotatorTurnsFromTheBodysOwnOrientation()
    {
        Engine.Reset();
        var go = new GameObject("Fan");
        go.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        var body = go.AddComponent<Rigidbody>();
        var rotator = go.AddComponent<Utilities.NetworkSynchedRotateOverTime>();
        rotator.Axis = Vector3.up;
        rotator.DegreesPerSecond = 10f;

        Engine.RunFrames(2);

        Assert.InRange(Quaternion.Angle(Quaternion.Euler(90f, 0f, 0f), body.rotation), 0f, 1f);
    }
}
