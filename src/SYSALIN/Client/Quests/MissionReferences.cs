/*
 * Collects the MissionData referenced by classifiers' logic lists. The single-classifier overload
 * chains two lazy scans over ONEnter and ONMovementComplete: first ActionActivateMission entries,
 * then ActionObjective entries, yielding each mission whose reference resolves. The list overloads
 * merge those results into the shared static missionCache set, so missions that compare equal
 * collapse to one, and then return a list copy. Each call to a list overload drops whatever the
 * set held from the call before, so callers should keep the returned list rather than read the
 * set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using Opsive.Shared.Game;

namespace SYSALIN.Client.Quests
{
    public static class MissionReferences
    {
        /// <summary>
        /// Scratch set shared by both list overloads; after a call it holds only that call's
        /// missions.
        /// </summary>
        public static readonly HashSet<MissionData> missionCache = new();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MissionData> GetReferencedMissions(List<ClassifierData> classifierAssets)
        {
            // Cleared first so missions from an earlier call are not carried into this result.
            missionCache.Clear();
            foreach (var classifierAsset in classifierAssets)
            {
                // Each asset becomes a Classifier instance; assets that give null are skipped and
                // not scanned.
                var classifier = classifierAsset.CreateScriptableObjectInstance<Classifier>();
                if (classifier == null)
                    continue;

                // UnionWith drains the lazy iterator and adds only new missions, so a mission
                // referenced by two classifiers appears once.
                missionCache.UnionWith(GetReferencedMissions(classifier));
            }

            // ToList copies the set, so the returned list survives the next Clear; its order
            // follows the HashSet and is not guaranteed.
            return missionCache.ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<MissionData> GetReferencedMissions(List<Classifier> classifiers)
        {
            missionCache.Clear();
            foreach (var classifier in classifiers)
            {
                missionCache.UnionWith(GetReferencedMissions(classifier));
            }

            return missionCache.ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<MissionData> GetReferencedMissions(Classifier classifier)
        {
            // Triggers come before actions; a mission referenced both ways is yielded twice here
            // and only merged by the caller's set.
            foreach (var missionData in GetReferencedMissionTriggers(classifier))
            {
                yield return missionData;
            }

            foreach (var missionData in GetReferencedMissionActions(classifier))
            {
                yield return missionData;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<MissionData> GetReferencedMissionActions(Classifier classifier)
        {
            foreach (var onEnterLogic in classifier.ONEnter)
            {
                // Only ActionObjective entries count, and their mission reference must be non-null
                // and resolve; any other entry is skipped without a log.
                if (onEnterLogic is ActionObjective onEnterObjective
                 && onEnterObjective.mission is not null && onEnterObjective.mission.TryGetOrCreateScriptableObjectInstance(out MissionData missionData))
                {
                    yield return missionData;
                }
            }

            foreach (var onMovementCompleteLogic in classifier.ONMovementComplete)
            {
                if (onMovementCompleteLogic is ActionObjective onMovementCompleteObjective
                 && onMovementCompleteObjective.mission is not null && onMovementCompleteObjective.mission.TryGetOrCreateScriptableObjectInstance(out MissionData missionData))
                {
                    yield return missionData;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<MissionData> GetReferencedMissionTriggers(Classifier classifier)
        {
            foreach (var onEnterLogic in classifier.ONEnter)
            {
                // Same two-list scan as the action search, but it matches ActionActivateMission
                // entries.
                if (onEnterLogic is ActionActivateMission activateMissionObjective
                 && activateMissionObjective.mission is not null && activateMissionObjective.mission.TryGetOrCreateScriptableObjectInstance(out MissionData missionData))
                {
                    yield return missionData;
                }
            }

            foreach (var onMovementCompleteLogic in classifier.ONMovementComplete)
            {
                if (onMovementCompleteLogic is ActionActivateMission activateMissionObjective
                 && activateMissionObjective.mission is not null && activateMissionObjective.mission.TryGetOrCreateScriptableObjectInstance(out MissionData missionData))
                {
                    yield return missionData;
                }
            }
        }
    }
}
