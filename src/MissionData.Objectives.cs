using System.Collections.Generic;
using SYSALIN.Game.Scenarios;

/// <summary>
/// MissionData's objectives, and whether all of them must be met or any one.
/// </summary>
public partial class MissionData
{
    public List<ObjectiveData> ObjectiveData = new List<ObjectiveData>();

    public bool RequireAllObjectives;
}
