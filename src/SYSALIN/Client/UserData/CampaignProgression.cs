/*
 * Quest states, byte-backed quest results and a record naming a quest. Results after Preserve
 * count on from 3: None is 3, SurvivorWin 11.
 */
using System;
using SYSALIN.Rewards;
using SYSALIN.Utils;

namespace SYSALIN.Client.UserData
{
    [Serializable]
    public enum QuestState
    {
        Hidden,
        Available,
        Unavailable,
        Completed
    }

    [Serializable]
    public enum QuestResult : byte
    {
        Victory = 0,
        Defeat = 1,
        Preserve = 2,
        None,
        Draw,
        Success,
        FinalBossDefeatedEarly,
        Success_1_of_2,
        Success_2_of_2,
        HubWin,
        StationWin,
        SurvivorWin
    }

    [Serializable]
    public class QuestProgression
    {
        public string questName;
    }
}
