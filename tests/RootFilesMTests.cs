/*
 * Each test resets the engine, then drives one runtime piece with made-up input and checks what it
 * produces. The gamepad processors read the shared static SystemSettingsData.Instance, so the
 * tests that replace it put the old one back in a finally. The player metrics are fed through the
 * static PlayerEvents delegates, and the shoot patterns are called directly. The settings manager
 * runs to completion through RunToEnd from the statically imported Routines, and the flashlight
 * and localization tests advance the engine's frame loop.
 */
using static Routines;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// Jobs of the root files M to Z: the settings service (job 10), the controls' settings processors
/// (job 12), the player metrics (job 31) and the NPC shoot patterns (job 47).
/// </summary>
[Collection("Engine")]
public class RootFilesMTests
{
    [Fact]
    public void GamepadInvertLookProcessorFlipsTheLookAxisWhenThePlayerInvertsIt()
    {
        Engine.Reset();
        // Instance is static and shared with the other tests in the Engine collection, so it is
        // kept here and restored in finally, even when an assertion throws.
        var saved = SystemSettingsData.Instance;
        try
        {
            SystemSettingsData.Instance = new SystemSettingsData();
            SystemSettingsData.Instance.controlData.invertGamepad.value = true;
            // This is called before the action is built, because the action's processors string
            // refers to this processor by name.
            PlayerSettingsGamepadInvertLookProcessor.Initialize();
            var action = new InputAction("Look", InputActionType.Value, "<Gamepad>/rightStick/y", processors: "PlayerSettingsGamepadInvertLook");
            float seen = 0f;
            // The callback keeps the value after processing, so with invert on, the raw 0.5 is
            // read as -0.5.
            action.performed += context => seen = context.ReadValue<float>();
            action.Enable();

            action.Trigger(0.5f);

            Assert.Equal(-0.5f, seen, 4);
        }
        finally
        {
            SystemSettingsData.Instance = saved;
        }
    }

    [Fact]
    public void GamepadDeadzoneProcessorDropsSmallStickValuesAndKeepsLargeOnes()
    {
        Engine.Reset();
        var saved = SystemSettingsData.Instance;
        try
        {
            SystemSettingsData.Instance = new SystemSettingsData();
            SystemSettingsData.Instance.controlData.gamepadDeadzone.value = 0.2f;
            var processor = new PlayerSettingsGamepadDeadzoneProcessor();

            // With a 0.2 deadzone, 0.1 falls inside it and comes out as 0. -0.6 falls outside and
            // comes back exactly -0.6: the sign is kept and the value is not rescaled.
            Assert.Equal(0f, processor.Process(0.1f, null));
            Assert.Equal(-0.6f, processor.Process(-0.6f, null), 4);
        }
        finally
        {
            SystemSettingsData.Instance = saved;
        }
    }

    [Fact]
    public void JetpackDashMetricCountsDashesOnlyWhileActiveAndOnceThePlayerIsReady()
    {
        Engine.Reset();
        var metric = new PlayerMetricUseJetpackDashLocal();
        // Activate(2) starts progress at 2. The dash below fires before OnLocalPlayerReady and
        // leaves it at 2, so dashes count only once the player is ready.
        metric.Activate(2);

        PlayerEvents.OnJetpackDash?.Invoke();
        Assert.Equal(2, metric.Progress);

        PlayerEvents.OnLocalPlayerReady?.Invoke();
        PlayerEvents.OnJetpackDash?.Invoke();
        PlayerEvents.OnJetpackDash?.Invoke();
        Assert.Equal(4, metric.Progress);

        // Deactivate returns the final progress, and dashes after it change neither Progress nor
        // IsActive.
        Assert.Equal(4, metric.Deactivate());
        PlayerEvents.OnJetpackDash?.Invoke();
        Assert.Equal(4, metric.Progress);
        Assert.False(metric.IsActive);
    }

    [Fact]
    public void ShipPowerMetricStopsFollowingTheShipOnUnloadAfterASecondShipSet()
    {
        Engine.Reset();
        var metric = new PlayerMetricShipPower { CheckAvailablePower = true };
        metric.OnLoad();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<Photon.Pun.PhotonView>();
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        shipObject.AddComponent<Gameplay.Power.PowerSystem>();
        PlayerEvents.OnPlayerShipSet?.Invoke();
        // The ship is set twice before OnUnload, to check that unloading drops the power
        // subscription even after a repeated set.
        PlayerEvents.OnPlayerShipSet?.Invoke();
        metric.OnUnload();

        // The -1 is a marker. If the metric still listened to the power refresh, the invoke below
        // would overwrite it.
        metric.Progress = -1;
        ship.ControlledPowerSystem.OnPowerStateRefresh?.Invoke();

        Assert.Equal(-1, metric.Progress);
    }

    [Fact]
    public void SequentialShootPatternFiresFromEachShootPointInTurn()
    {
        Engine.Reset();
        var first = new GameObject("Barrel A").transform;
        first.position = new Vector3(1f, 0f, 0f);
        var second = new GameObject("Barrel B").transform;
        second.position = new Vector3(-1f, 0f, 0f);
        CustomNpcWeaponShootPattern pattern = new TransformPivotSequentialShootPattern
        {
            ShootPoints = new List<Transform> { first, second },
        };

        var volleys = new List<(Vector3, Vector3)>();
        // Three calls over two shoot points give first, second, first, one projectile per call, so
        // the sequence wraps around.
        for (int i = 0; i < 3; i++)
        {
            volleys.AddRange(pattern.GetShootDirections(Vector3.zero, Vector3.forward));
        }

        Assert.Equal(1, pattern.TotalProjectilesToShoot());
        Assert.Equal(new[] { first.position, second.position, first.position }, volleys.ConvertAll(v => v.Item1).ToArray());
        // Every shot keeps the given forward direction; only the origin changes from point to
        // point.
        Assert.All(volleys, v => Assert.Equal(Vector3.forward, v.Item2));
    }

    [Fact]
    public void PlusShapePatternShootsAlongEachActiveArm()
    {
        Engine.Reset();
        // Two active arms (Up and Right) times 2 projectiles gives the total of 4. With 1 unit
        // between shots, positions 2 units up and 2 units right are among them.
        CustomNpcWeaponShootPattern pattern = new PlusShapeNpcWeaponShootPattern
        {
            ActiveDirections = PlusShapeNpcWeaponShootPattern.Directions.Up | PlusShapeNpcWeaponShootPattern.Directions.Right,
            ProjectilesPerDirection = 2,
            DistanceBetweenShots = 1f,
        };

        var shots = pattern.GetShootDirections(Vector3.zero, Vector3.forward);

        Assert.Equal(4, pattern.TotalProjectilesToShoot());
        Assert.Equal(4, shots.Count);
        Assert.Contains(shots, s => (s.Item1 - new Vector3(0f, 2f, 0f)).sqrMagnitude < 1e-6f);
        Assert.Contains(shots, s => (s.Item1 - new Vector3(2f, 0f, 0f)).sqrMagnitude < 1e-6f);
    }

    [Fact]
    public void SettingsManagerStartsWithSettingsAndWritesThemToTheSettingsFile()
    {
        Engine.Reset();

        // RunToEnd steps the Initialize coroutine until it finishes, without advancing frames.
        RunToEnd(SettingsManager.Instance.Initialize());

        Assert.True(SettingsManager.IsRunning);
        Assert.NotNull(GameSettings.get);
        Assert.Same(SettingsManager.CurrentSettings, GameSettings.get);
        // The settings file's name appearing among the saved files shows that initialization wrote
        // the settings out.
        Assert.True(PlatformServices.SavedFiles.ContainsKey(SettingsManager.FILENAME));
    }

    [Fact]
    public void AFlashlightInUseTurnsStepByStepTowardWhereTheCharacterLooks()
    {
        Engine.Reset();
        var character = new GameObject("Character");
        character.AddComponent<UnityEngine.Rendering.HighDefinition.HDAdditionalLightData>();
        var locomotion = character.AddComponent<Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion>();
        var ability = new UsingFlashlight
        {
            flashlight = new GameObject("Flashlight").AddComponent<Light>(),
            flashlightOnSfx = character.AddComponent<FMODUnity.StudioEventEmitter>(),
            StartType = Opsive.UltimateCharacterController.Character.Abilities.Ability.AbilityStartType.Manual
        };
        locomotion.AddAbility(ability);
        locomotion.TryStartAbility(ability);
        // The target is a 90-degree yaw. After 100 frames the light has turned only 7 to 8
        // degrees, so it moves toward the target in steps rather than snapping to it.
        ability._lightWorldTargetRotation = Quaternion.Euler(0f, 90f, 0f);

        Engine.RunFrames(100);

        Assert.InRange(Quaternion.Angle(Quaternion.identity, ability.flashlight.transform.rotation), 7f, 8f);
    }

    [Fact]
    public void ALocalizationProviderAddedAtRuntimeKeepsItsRootAcrossAReEnable()
    {
        Engine.Reset();
        var go = new GameObject("Menu");
        // The object stays inactive while its components are added, so they are enabled only after
        // the runtime provider has been given its root.
        go.SetActive(false);
        var doc = go.AddComponent<UnityEngine.UIElements.UIDocument>();
        doc.panelSettings = ScriptableObject.CreateInstance<UnityEngine.UIElements.PanelSettings>();
        var runtimeRoot = new UnityEngine.UIElements.VisualElement();
        UILocalizationProvider.AddUILocalizationProviderAtRuntime(go, new UnityEngine.Localization.LocalizedStringTable("Menu"), runtimeRoot);
        go.SetActive(true);
        Engine.RunFrames(3);

        // A disable and enable cycle follows. Afterwards the init coroutine has finished (it is
        // null), and the runtime root is still a child of the document's root.
        go.SetActive(false);
        go.SetActive(true);
        Engine.RunFrames(3);

        Assert.Null(go.GetComponent<UILocalizationProvider>().initCoroutine);
        Assert.Same(doc.rootVisualElement, runtimeRoot.parent);
    }
}
