/// <summary>
/// Base for the states of the space the player is in; the nested types name its categories.
/// </summary>
public abstract class SpaceState
{
    /// <summary>
    /// The state in which the space simulation runs and gameplay code is active.
    /// </summary>
    public class SimulationSpaceState : SpaceState
    {
    }
}
