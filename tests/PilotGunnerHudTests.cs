using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using SYSALIN.Game.Player;
using UI.Core;
using UI.PilotHUD;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// The pilot and gunner HUD (ui-code-client-root job 19).
/// </summary>
[Collection("Engine")]
public class PilotGunnerHudTests
{
    /// <summary>
    /// Ui-code-client-root job 19, gunner HUD: when the local character starts its turret
    /// ability, the weapon HUD hears it through the local player's interactor and hides itself;
    /// other abilities leave it shown.
    /// </summary>
    [Fact]
    public void StartingTheTurretAbilityHidesTheGunnerHud()
    {
        Engine.Reset();
        // The character wakes first so its abilities start; the local player stays inactive, as
        // only its ability events matter here.
        var playerObject = new GameObject("LocalPlayer");
        var character = playerObject.AddComponent<UltimateCharacterLocomotion>();
        var jump = character.AddAbility<Jump>();
        var turret = character.AddAbility<TurretAbility>();
        playerObject.SetActive(false);
        LocalPlayer.Instance = playerObject.AddComponent<LocalPlayer>();
        var hudObject = new GameObject("WeaponHUD");
        hudObject.SetActive(false);
        var document = hudObject.AddComponent<UIDocument>();
        document.visualTreeAsset = VisualTreeAsset.Load("src/UI/PilotHUD/WeaponHUD.uxml");
        var aspect = document.rootVisualElement.Q<AspectRatioVE>("hud-aspect-controller");
        var hud = hudObject.AddComponent<WeaponHUD>();
        hud.Doc = document;
        hudObject.SetActive(true);
        Engine.RunFrames(1);
        try
        {
            character.TryStartAbility(jump);
            Assert.True(hud.enabled);
            Assert.True(aspect.display);

            character.TryStartAbility(turret);
            Assert.True(hud.amInTurret);
            Assert.False(hud.enabled);
            Assert.False(aspect.display);
            Assert.Equal(Vector3.zero, aspect.style.scale.value.value);
            Assert.Equal(Vector3.one * 2f, document.rootVisualElement.style.scale.value.value);
        }
        finally
        {
            LocalPlayerManager.LocalPlayerInteractor.CachedAbilityStartEvent -= hud.AbilityStartToggled;
            LocalPlayer.Instance = null;
        }
    }

    /// <summary>
    /// Pilot HUD modifier list: a modifier taken off the module leaves the list, and the
    /// module's other modifiers stay shown.
    /// </summary>
    [Fact]
    public void ARemovedModuleModifierLeavesTheListAndTheOthersStay()
    {
        Engine.Reset();
        var moduleObject = new GameObject("Module");
        moduleObject.SetActive(false);
        var module = moduleObject.AddComponent<SYSALIN.Ship.Modules.CellModule>();
        var stats = module.statCollection;
        var kept = new GameplayTests.TestModifierSource();
        var removed = new GameplayTests.TestModifierSource();
        foreach (var source in new[] { kept, removed })
        {
            var mod = new StatMod { Mod = new Gameplay.Utilities.FloatModifier { Amount = 5f }, Type = (int)Gameplay.StatType.HullPoints };
            mod.SetSource(source);
            stats.ApplyModifier(mod);
        }
        var container = new VisualElement();
        new ModifierDisplayer().Init(container, module);
        Assert.Equal(2, container.childCount);

        stats.RemoveModifier(removed);

        Assert.Equal(1, container.childCount);
    }

    /// <summary>
    /// Stat row modifier labels: a modifier added to the row's float stat rebuilds the labels,
    /// and every source shows again, the earlier ones included.
    /// </summary>
    [Fact]
    public void AnAddedStatModifierRebuildsTheLabelsOfEverySource()
    {
        Engine.Reset();
        var stats = new Gameplay.Utilities.StatCollection();
        var hull = new Gameplay.Utilities.ModifiableFloat { BaseValue = 10f };
        stats.RegisterStat(Gameplay.StatType.HullPoints, ref hull);
        var row = new PipModifierVE { stats = stats, statModifiers = new VisualElement() };
        row.liveUpdateInfo.StatName = nameof(Gameplay.StatType.HullPoints);
        hull.AddModifier("Plating", Gameplay.Utilities.ModifierType.PrimaryAddend, 2f, null);
        row.UpdateStatModifierLabels();

        hull.AddModifier("Reactor", Gameplay.Utilities.ModifierType.PrimaryAddend, 3f, null);
        row.UpdateStatModifierLabels();

        Assert.Equal(2, row.statModifiers.childCount);
    }
}
