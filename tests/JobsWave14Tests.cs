using System.Collections.Generic;
using System.Linq;
using Gameplay.Quests;
using ResourceAssets;
using SYSALIN.Game.Scenarios;
using UnityEngine;
using Xunit;
using Random = System.Random;

/// <summary>
/// Jobs whose files came in with wave 14, and the quest objectives' sector roles that the
/// generators hand to the game (gameplay job 25).
/// </summary>
[Collection("Engine")]
public class JobsWave14Tests
{
    [Fact]
    public void AGeneratedObjectiveHasItsSectorAsPrimaryAndStagingSector()
    {
        var wreck = new GameSessionSector("Wreck", 1);
        var pairs = new HashSet<(GameSessionSector, Classifier)> { (wreck, new Classifier()), (wreck, new Classifier()) };

        var objective = StandardQuestGenerator.CreateStandardQuestObjectives(ScriptableObject.CreateInstance<QuestAsset>(), new Random(3), pairs).Single();

        Assert.Same(wreck, objective.PrimarySector);
        Assert.Same(wreck, objective.StagingSector);
        Assert.Equal(2, objective.Classifiers.Count);
    }
}
