using SYSALIN.Game.Missions;

/// <summary>
/// StateVE as an objective icon: the behaviour it stands for and its end states.
/// </summary>
public partial class StateVE
{
    public const string InvisibleState = "invisible";
    public const string DepletedState = "depleted";

    /// <summary>
    /// The mission behaviour whose target this icon shows.
    /// </summary>
    public MissionBehaviour missionBehaviour;

    public void SetInvisible()
    {
        SwitchState(InvisibleState);
    }

    public void SetDepleted()
    {
        SwitchState(DepletedState);
    }
}
