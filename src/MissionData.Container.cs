using SYSALIN.Game.Missions;

/// <summary>
/// Where the mission data's mission is kept: its container asset and id, and the result a
/// scenario action gives it.
/// </summary>
public partial class MissionData
{
    public MissionContainerAsset MissionScriptable;
    public int MissionId;
    public MissionResult Result;

    public MissionData()
    {
    }

    /// <summary>
    /// The data of the mission with the id, in the first registered container that holds it.
    /// </summary>
    public MissionData(int missionId)
    {
        MissionId = missionId;
        MissionScriptable = MissionDataCreator.FindContainer(missionId);
    }

    public MissionData(MissionDataCreator.MissionCreationData creationData, MissionResult result)
    {
        MissionScriptable = creationData.Container;
        MissionId = creationData.MissionId;
        Result = result;
    }

    public static MissionDataCreator.MissionCreationData? GetIndexFromMissionAsset(Mission mission)
    {
        return mission == null ? null : MissionDataCreator.Find(mission);
    }
}
