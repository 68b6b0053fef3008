using System;

/// <summary>
/// How a section's mission stands.
/// </summary>
public enum MissionStatus : byte
{
    None,
    Completed,
    Failed
}

/// <summary>
/// How a hosted quest section's sector ended; the numbers match MissionStatus.
/// </summary>
public enum HostableQuestSectionStatus : byte
{
    None = 0,
    Success = 1,
    Failure = 2
}

/// <summary>
/// A mission of a quest section's sector: its network id, its status and whether it is hidden.
/// </summary>
public class SectionMission
{
    public int pvMissionId;

    public MissionStatus Status { get; private set; }

    public bool Hidden;

    public event Action<SectionMission> StatusChanged;

    /// <summary>
    /// Sets the status; false when it already was that status.
    /// </summary>
    public bool TrySetMissionStatus(MissionStatus status)
    {
        if (Status == status)
            return false;

        Status = status;
        StatusChanged?.Invoke(this);
        return true;
    }
}

/// <summary>
/// A section mission that collects objects from orbit; it stays visible when the others are hidden.
/// </summary>
public class CollectMissionFromOrbit : SectionMission
{
}
