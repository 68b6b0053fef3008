using System.Collections.Generic;
using System.Linq;
using Gameplay;
using Gameplay.Tags;
using Gameplay.Utilities;
using UnityEngine;
using Xunit;

/// <summary>
/// The gameplay jobs as the program joins them: tag-scoped stats and modifiers, and seeded set
/// dressing.
/// </summary>
[Collection("Engine")]
public class GameplayTests
{
    /// <summary>A source of modifiers, as a module or an enhancement would be.</summary>
    public class TestModifierSource : IModifierSource
    {
    }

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
        stats.RegisterStat((int)StatType.HullPoints, ref hull);
        var source = new TestModifierSource();

        var plain = HullMod(25f, source);
        stats.ApplyModifier(plain);
        Assert.Equal(125f, hull.Value);
        Assert.Contains(plain, stats.ActiveModifiers);

        var needsArmour = HullMod(10f, source, new ModTagConfiguration { RequiredTags = new[] { armoured } });
        stats.ApplyModifier(needsArmour);
        Assert.Equal(125f, hull.Value);
        Assert.Contains(needsArmour, stats.InactiveModifiers);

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
        randomizer.minNumberOfSpawns = 2;
        randomizer.maxNumberOfSpawns = 2;
        randomizer.overrideSeed = 1234;

        randomizer.Randomize();
        var first = props.Where(p => p.activeSelf).ToList();
        Assert.Equal(2, first.Count);
        Assert.All(props.Except(first), p => Assert.Equal(HideFlags.HideAndDontSave, p.hideFlags));

        randomizer.Randomize();
        Assert.Equal(first, props.Where(p => p.activeSelf).ToList());
    }
}
