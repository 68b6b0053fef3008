/// <summary>
/// States of a mission entry's background StateVE, by index: off (cancelled), success, fail.
/// </summary>
public enum MissionObjectiveState
{
    Off,
    Success,
    Fail
}
