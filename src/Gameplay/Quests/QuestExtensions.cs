/*
 * Extension helpers on Quest. One adds a single-condition classifier under an objective and marks
 * that objective ongoing; the other assigns mission ids to every sector in the quest's sector
 * sequence.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Conditions;
using ResourceAssets;


namespace Gameplay.Quests
{
    public static class QuestExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Classifier AddClassifier(this Quest quest, AbstractScenarioClassifierCondition condition, string id, bool startActive = true, bool deactivateUponCompletion = true)
        {
            // Reuses an existing objective with this id, so repeated calls with the same id add
            // classifiers to one objective.
            var objective = quest.GetOrCreateObjective(id, ResourceAssets.ObjectiveType.Generic);
            var classifier = objective.CreateClassifier(new[] { condition }, ClassifierMode.AND, startActive);
            
            // Marks the objective Ongoing at once in the classifier's sector, with the reward flag
            // set to true.
            quest.SetState(objective.Guid.guid, AssetGUID.From(quest.QuestAssetRef.GUID), classifier.SectorId, true, ObjectiveState.Ongoing);

            return classifier;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMissionIds(this Quest quest)
        {
            foreach (var fullCurrentSector in quest.sectorSequence)
            {
                fullCurrentSector.AssignMissionIds();
            }
        }
        
    }
}
