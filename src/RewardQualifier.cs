/*
 * Decides whether a reward applies at the current difficulty. When useDifficultyCheck is off it
 * always returns true. Otherwise it maps the scene's LEVEL_DIFFICULTY to one flag and returns
 * false when difficultyConditions lacks that flag. Difficulty values outside the four cases pass.
 * Clone copies the three settings into a new instance.
 */
using System;
using SYSALIN.Game;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Space;
using UnityEngine;

[Serializable]
public partial class RewardQualifier: ICloneable
{
    /// <summary>
    /// Flags can be combined; for example, Rookie | Insane = 9 allows both easy and insane
    /// missions.
    /// </summary>
    [Flags]
    public enum EDifficultyCondition : byte
    {
        Rookie = 1,
        Normal = 1 << 1,
        Veteran = 1 << 2,
        Insane = 1 << 3,
    }

    public bool useDifficultyCheck;

    [Tooltip("Awards immediately when Objective Quest is completed successfully.")]
    public bool ObjectiveWinImmediate = false;

    public bool ShouldRewardBeGiven(IScenario scenario)
    {
        if (!this.useDifficultyCheck)
        {
            return true;
        }

        var serverDifficulty = SharedData.SceneData().LEVEL_DIFFICULTY;

        // Example: conditions Normal | Veteran (6) with eEasy has no Rookie bit, so the method
        // returns false; with eHard it returns true.
        switch (serverDifficulty)
        {
            case MissionDifficulty.eEasy :
                if (!this.difficultyConditions.HasFlag(EDifficultyCondition.Rookie)) return false;
                break;
            case MissionDifficulty.eNormal :
                if (!this.difficultyConditions.HasFlag(EDifficultyCondition.Normal)) return false;
                break;
            case MissionDifficulty.eHard :
                if (!this.difficultyConditions.HasFlag(EDifficultyCondition.Veteran)) return false;
                break;
            case MissionDifficulty.eInsane :
                if (!this.difficultyConditions.HasFlag(EDifficultyCondition.Insane)) return false;
                break;
        }

        return true;
    }

    public object Clone()
    {
        return new RewardQualifier()
        {
            useDifficultyCheck = useDifficultyCheck,
            ObjectiveWinImmediate = ObjectiveWinImmediate,
            difficultyConditions = difficultyConditions,
        };
    }
}
