using Gameplay.MissionDifficulty;
using Gameplay.Utilities;
using Xunit;

/// <summary>
/// The stats and difficulty pieces: modifiable
/// values recomputed from their base and enabled modifiers, and the difficulty state built from a
/// config.
/// </summary>
[Collection("Engine")]
public class StatsAndDifficultyTests
{
    /// <summary>A source that modifiers can name, as items and abilities do.</summary>
    public class TestSource : IModifierSource
    {
    }

    [Fact]
    public void ModifiableFloat_SumsEnabledModifiersOntoItsBase()
    {
        UnityEngine.Engine.Reset();
        ModifiableFloat value = 10f;
        var source = new TestSource();
        bool changed = false;
        value.OnValueChange += () => changed = true;

        value.AddModifier(new FloatModifier { Amount = 2f, Source = source });
        value.AddModifier(new FloatModifier { Amount = -3f });
        value.AddModifier(new FloatModifier { Amount = 5f }, startEnabled: false);

        Assert.Equal(9f, value.Value);
        Assert.True(changed);

        value.RemoveModsFromSource(source);
        Assert.Equal(7f, value.Value);
    }

    [Fact]
    public void DifficultyState_TakesTheConfigsSpawnMultiplier()
    {
        UnityEngine.Engine.Reset();
        var state = new DifficultyState
        {
            spawnGroupAmountMultiplier = 1f,
            xpRewardMultiplier = 1f,
            enemyLevel = 4
        };
        var config = new DifficultyConfig
        {
            SpawnGroupAmountMultiplier = new FloatModifier { Amount = 0.5f },
            XpRewardMultiplier = new FloatModifier { Amount = 0.25f }
        };

        state.AddConfig(config);

        Assert.Equal(1.5f, state.GetSpawnGroupAmountMultiplier());
        Assert.Equal(1.25f, state.xpRewardMultiplier.Value);
        Assert.Equal(4, state.GetEnemyBaseLevel());
    }
}
