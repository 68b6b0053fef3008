using UnityEngine;

/// <summary>
/// The data of a jump mission; with debugInstantComplete set a jump objective completes as soon
/// as the drive is primed, whatever the sector.
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObjects/Quests/Jump Mission Data", order = 52)]
public class JumpMissionData : MissionData
{
    /// <summary>
    /// Set for testing: a primed jump completes the objective in any sector.
    /// </summary>
    public bool debugInstantComplete;
}
