/*
 * Covers four gameplay parts through their public entries: a tag-scoped stat collection that
 * applies and removes modifiers, a seeded randomizer that activates a subset of props, damage
 * multipliers and impact sizes looked up by defense type, and a difficulty config picked by player
 * count and added to a difficulty state. Each test starts with Engine.Reset and builds its own
 * objects, so no state carries over from an earlier test.
 */
using System.Collections.Generic;
using System.Linq;
using BufferedEvents.Impacts;
using Gameplay;
using Gameplay.Damage;
using Gameplay.MissionDifficulty;
using Gameplay.Tags;
using Gameplay.Utilities;
using UnityEngine;
using Xunit;

/// <summary>
/// The gameplay jobs as the program joins them: tag-scoped stats and modifiers, seeded set
/// dressing, damage against defense types, and difficulty by player count.
/// </summary>
[Collection("Engine")]
public class GameplayTests
{
    /// <summary>A source of modifiers, as a module or an enhancement would be.</summary>
    public class TestModifierSource : IModifierSource
    {
    }

    /// <summary>
    /// Builds a flat HullPoints modifier and records its source with SetSource, so that
    /// RemoveModifier(source) can later drop it. With tags left null the modifier requires no tags.
    /// </summary>
    static StatMod HullMod(float amount, IModifierSource source, ModTagConfiguration tags = null)
    {
        var mod = new StatMod
        {
            Mod = new FloatModifier { Amount = amount },
            Type = (int)StatType.HullPoints,
            TagConfiguration = tags,
        };
        mod.SetSource(source);
        return mod;
    }

    [Fact]
    public void StatModsApplyWhileTheCollectionCarriesTheirTagsAndLeaveWithTheirSource()
    {
        UnityEngine.Engine.Reset();
        var armoured = ScriptableObject.CreateInstance<CsTag>();
        var stats = new StatTagCollection { runtimeTags = new List<CsTag>() };
        var hull = new ModifiableFloat(100f);
        // Hull is passed by ref, so the collection changes the same ModifiableFloat that the
        // asserts read.
        stats.RegisterStat((int)StatType.HullPoints, ref hull);
        var source = new TestModifierSource();

        // An untagged modifier applies at once: 100 + 25 = 125.
        var plain = HullMod(25f, source);
        stats.ApplyModifier(plain);
        Assert.Equal(125f, hull.Value);
        Assert.Contains(plain, stats.ActiveModifiers);

        // The collection's runtimeTags list is empty, so a modifier that requires the armoured tag
        // is parked as inactive and hull stays at 125.
        var needsArmour = HullMod(10f, source, new ModTagConfiguration { RequiredTags = new[] { armoured } });
        stats.ApplyModifier(needsArmour);
        Assert.Equal(125f, hull.Value);
        Assert.Contains(needsArmour, stats.InactiveModifiers);

        // One call by source clears both lists, the active 25 and the inactive 10, and hull falls
        // back to 100.
        stats.RemoveModifier(source);
        Assert.Equal(100f, hull.Value);
        Assert.Empty(stats.ActiveModifiers);
        Assert.Empty(stats.InactiveModifiers);
    }

    [Fact]
    public void SetDressingKeepsTheSameSeededSubsetActive()
    {
        UnityEngine.Engine.Reset();
        var root = new GameObject("Dressing");
        var randomizer = root.AddComponent<DeterministicGameObjectRandomizer>();
        var props = Enumerable.Range(0, 6).Select(i => new GameObject("Prop" + i)).ToList();
        randomizer.objectsToRandomizeBetween = props;
        // With min and max both 2 the count is fixed, and overrideSeed fixes which two props are
        // chosen.
        randomizer.minNumberOfSpawns = 2;
        randomizer.maxNumberOfSpawns = 2;
        randomizer.overrideSeed = 1234;

        randomizer.Randomize();
        var first = props.Where(p => p.activeSelf).ToList();
        Assert.Equal(2, first.Count);
        // Every prop that is not chosen is expected to carry HideAndDontSave.
        Assert.All(props.Except(first), p => Assert.Equal(HideFlags.HideAndDontSave, p.hideFlags));

        // A second run with the same seed must give the same two props, in the same order.
        randomizer.Randomize();
        Assert.Equal(first, props.Where(p => p.activeSelf).ToList());
    }

    [Fact]
    public void DamageTypesScaleByDefenseTypeAndPickAnImpactSize()
    {
        UnityEngine.Engine.Reset();
        var armour = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        armour.name = "Armour";
        var shield = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var unlisted = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var defenses = ScriptableObject.CreateInstance<DefenseTypesTable>();
        defenses.DefenseTypes = new List<SYSALIN.Client.Combat.DefenseType> { armour, shield };
        defenses.defaultDefenseType = armour;
        // The table is installed as Current before the damage type adds its defense types.
        DefenseTypesTable.Current = defenses;

        var laser = ScriptableObject.CreateInstance<DamageType>();
        laser.AddNewDefenseType(armour);
        laser.AddNewDefenseType(shield);

        // As asserted, armour (the table's default) reads 1, the newly added shield reads 0, and a
        // type the damage type never added falls back to 1.
        Assert.Equal(1f, laser.GetDamageMultiplier(armour));
        Assert.Equal(0f, laser.GetDamageMultiplier(shield));
        Assert.Equal(1f, laser.GetDamageMultiplier(unlisted));

        // Once shield is raised to 1.5 its impact is Large, armour at 1 gives Medium, and a type
        // with no entry gives Undefined.
        laser.DamageMultipliers[shield] = 1.5f;
        Assert.Equal(ImpactSize.Large, laser.GetVFXIntensity(shield));
        Assert.Equal(ImpactSize.Medium, laser.GetVFXIntensity(armour));
        Assert.Equal(ImpactSize.Undefined, laser.GetVFXIntensity(unlisted));
        Assert.Same(armour, defenses.GetDefenseTypeByName("Armour"));
    }

    [Fact]
    public void DifficultyFollowsThePlayerCount()
    {
        UnityEngine.Engine.Reset();
        var table = ScriptableObject.CreateInstance<DifficultyPlayerCountTable>();
        table.setups = new List<DifficultyPlayerCountTable.DifficultySetup>
        {
            new DifficultyPlayerCountTable.DifficultySetup
            {
                // Setups exist only for one and three players.
                playerCount = 1,
                config = new DifficultyConfig { SpawnGroupAmountMultiplier = new FloatModifier { Amount = 0f }, XpRewardMultiplier = new FloatModifier { Amount = 0f } },
            },
            new DifficultyPlayerCountTable.DifficultySetup
            {
                playerCount = 3,
                config = new DifficultyConfig { SpawnGroupAmountMultiplier = new FloatModifier { Amount = 0.5f }, XpRewardMultiplier = new FloatModifier { Amount = 0.25f } },
            },
        };

        var state = new DifficultyState
        {
            spawnGroupAmountMultiplier = new ModifiableFloat(1f),
            xpRewardMultiplier = new ModifiableFloat(1f),
            enemyLevel = 4,
        };
        // GetConfig(3) picks the three-player setup, and AddConfig adds its amounts onto the base
        // values: spawn 1 + 0.5 = 1.5, XP 1 + 0.25 = 1.25. The enemy level of 4 is left unchanged.
        state.AddConfig(table.GetConfig(3));

        Assert.Equal(1.5f, state.GetSpawnGroupAmountMultiplier());
        Assert.Equal(1.25f, state.xpRewardMultiplier.Value);
        Assert.Equal(4, state.GetEnemyBaseLevel());
    }
}
