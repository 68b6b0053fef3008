/*
 * Builds an endless-mode Quest from a quest asset, seeding its generation from the given seed and
 * fixing its space objects to two preset references.
 */
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using Gameplay;
using Gameplay.Quests;
using Unity.Mathematics;
using UnityEngine;
using ResourceAssets;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

using static Unity.Mathematics.math;
using Object = UnityEngine.Object;


public static class EndlessQuestGenerator
{
    public static Quest CreateEndlessQuest(QuestAsset questAsset, int randomSeed)
    {
        var babySnake_glo1bgyk8uts = FenbeRoObjectRef.Create("Babysnake_GLO1BGYK8UTS");
        var destroyContract_hdiaxmyqezik = FenbeRoObjectRef.Create("DestroyContract_HDIAXMYQEZIK");

        var q = new Quest(questAsset);
        q.GenerationGusOverride = Gus.Create(randomSeed);
        q.SpaceObjectOverride = new List<FenbeRoObjectRef>() { babySnake_glo1bgyk8uts, destroyContract_hdiaxmyqezik,};
        q.EndlessMode = true;

        // The asset's target kraken template is added only when no starting kraken already uses
        // it, and it is inserted at index 0 so it comes first.
        var startKraken = q.StartingKrakens.FirstOrDefault(sk => sk.TemplateKraken == q.Asset.TargetKrakenTemplate) != null;
        if(!startKraken)
        {
            q.StartingKrakens.Insert(0, new StartingKrakens() { AttachBaseTemplateParent = true, GoalBounty = true, TemplateKraken = q.Asset.TargetKrakenTemplate });
        }
        return q;
    }
}
