/// <summary>
/// The setup of the run being played, as the end-of-run metrics read it: whether the ship was
/// escorted to the end, and what the mission itself earned.
/// </summary>
public class GameSetup
{
    public static GameSetup Instance { get; } = new GameSetup();

    /// <summary>
    /// True once the ship was escorted to the end of the run.
    /// </summary>
    public bool hasEscorted;

    /// <summary>
    /// The alloys the mission itself earned, added to the crew's own before a run is judged.
    /// </summary>
    public float missionEarn;
}
