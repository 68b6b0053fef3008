using System.Collections.Generic;
using SYSALIN.Game.Missions;

/// <summary>
/// An account's player profile: its mission progress and its extras.
/// </summary>
public class AccountPlayerProfile
{
    public readonly ProfileDataProvider DataProvider = new ProfileDataProvider();

    public readonly ProfileExtrasProvider ExtrasProvider = new ProfileExtrasProvider();
}

/// <summary>
/// A stage of the mission line.
/// </summary>
public class MissionStage
{
    public string Id;

    public MissionCategory Category;
}

/// <summary>
/// The mission progress of each profile, by index: the stages of the mission line, the stage
/// reached and the stages completed.
/// </summary>
public class ProfileDataProvider
{
    public readonly List<MissionStage> Stages = new List<MissionStage>();

    private readonly Dictionary<int, int> currentStageIndex = new Dictionary<int, int>();
    private readonly Dictionary<int, HashSet<string>> completedStages = new Dictionary<int, HashSet<string>>();

    public int GetCurrentStageIndex(int profileIndex)
    {
        return currentStageIndex.TryGetValue(profileIndex, out int index) ? index : 0;
    }

    public void SetCurrentStageIndex(int profileIndex, int stageIndex)
    {
        currentStageIndex[profileIndex] = stageIndex;
    }

    public void CompleteMissionStage(int profileIndex, string stageId)
    {
        if (!completedStages.TryGetValue(profileIndex, out HashSet<string> stages))
        {
            stages = new HashSet<string>();
            completedStages[profileIndex] = stages;
        }
        stages.Add(stageId);
    }

    public bool IsStageCompleted(int profileIndex, string stageId)
    {
        return completedStages.TryGetValue(profileIndex, out HashSet<string> stages) && stages.Contains(stageId);
    }
}

/// <summary>
/// What a mission generation gave: the mission that leads it.
/// </summary>
public class MissionGenerationData
{
    public Mission DominantMissionComponent;
}

/// <summary>
/// The extras of each profile, by index: whether its mission is queued again on its own, and its
/// current mission.
/// </summary>
public class ProfileExtrasProvider
{
    private readonly Dictionary<int, bool> autoRequeue = new Dictionary<int, bool>();
    private readonly Dictionary<int, MissionGenerationData> currentMission = new Dictionary<int, MissionGenerationData>();

    public void SetAutoRequeueMission(int profileIndex, bool requeue)
    {
        autoRequeue[profileIndex] = requeue;
    }

    public bool GetAutoRequeueMission(int profileIndex)
    {
        return autoRequeue.TryGetValue(profileIndex, out bool requeue) && requeue;
    }

    public void SetCurrentMission(int profileIndex, MissionGenerationData mission)
    {
        currentMission[profileIndex] = mission;
    }

    /// <summary>
    /// The profile's current mission; an empty one while none is set.
    /// </summary>
    public MissionGenerationData GetCurrentMission(int profileIndex)
    {
        return currentMission.TryGetValue(profileIndex, out MissionGenerationData mission) ? mission : new MissionGenerationData();
    }
}
