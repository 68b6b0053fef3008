using UnityEngine;

/// <summary>
/// The data of a tutorial mission; in testing its objectives can be marked done at once.
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObjects/Quests/Tutorial Mission Data", order = 52)]
public class TutorialMissionData : MissionData
{
    /// <summary>
    /// Set for testing: an objective counts as done on the first try.
    /// </summary>
    public bool debugMarkAsDone;
}
