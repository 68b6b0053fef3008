/*
 * Console commands that start quests and add or remove sector twists in the local player's sector.
 * Quests are loaded by scenario file name through AssetLib and handed to FacilityTwistController.
 * Twists are loaded as MonoBehaviourDef assets of the sector twist type and spawned through
 * SectorTwistController.
 */
using Gameplay;
using IngameDebugConsole;
using ResourceAssets;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Client.Player.Input
{
    public static class DebugQuestUtility
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ConsoleMethod("run_quest", "Run a random quest")]
        public static void RunQuest() => RunQuest(null);

        /// <summary>
        /// With a null name, as sent by the overload without arguments, the "Quest-MildIntro-Intro"
        /// scenario is run instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ConsoleMethod("run_quest", "Run a specific quest (by its Scenario File Name)")]
        public static void RunQuest(string scenarioFileName)
        {
            var scenarioScript = scenarioFileName != null
                ? AssetLib.InstanceAssetRef<ScenarioScript>(scenarioFileName, true)
                : AssetLib.InstanceAssetRef<ScenarioScript>("Quest-MildIntro-Intro", true);

            FacilityTwistController.RunQuestOnLocalSector(scenarioScript);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ConsoleMethod("run_quest_forced", "Force-run a specific quest (by its Scenario File Name)")]
        public static void RunQuestForced(string scenarioFileName)
        {
            var scenarioScript = AssetLib.InstanceAssetRef<ScenarioScript>(scenarioFileName, true);
            // Does the same lookup as RunQuest, but passes true as the extra argument.
            FacilityTwistController.RunQuestOnLocalSector(scenarioScript, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ConsoleMethod("twist_create", "Create a specific sector twist to current sector")]
        public static void CreateSectorTwist(string twistName)
        {
            // A null or empty name selects every twist asset. Otherwise only an asset whose name
            // matches exactly is selected.
            AssetLib.InstanceAssets<MonoBehaviourDef>(DefType.SectorTwist.FunctionalTypeName(), true, true)
                .WhereIfElse(string.IsNullOrEmpty(twistName), row => true, row => row.name == twistName)
                    .ForEach(CreateSectorTwist);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateSectorTwist(MonoBehaviourDef twistAsset)
        {
            // The spawned twist is added to the sector of the first PlayerInputController
            // returned. With none in the scene, the null-conditional stops the chain and the twist
            // is not added.
            SectorTwistController.Spawn(twistAsset, twist => UnityEngine.Object.FindObjectsOfType<PlayerInputController>().FirstOrDefault()?.LocalPlayer.CellPosition.Env.Sector.Twist.AddTwist(twist, true));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ConsoleMethod("twist_remove_all", "Remove all twists from current sector")]
        public static void RemoveAllSectorTwists()
        {
            // Uses the same first-returned player lookup and does nothing when no
            // PlayerInputController exists.
            UnityEngine.Object.FindObjectsOfType<PlayerInputController>().FirstOrDefault()?.LocalPlayer.CellPosition.Env.Sector.Twist.ClearTwists();
        }
    }
}
