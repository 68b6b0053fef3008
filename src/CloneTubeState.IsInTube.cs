/// <summary>
/// Clone tube state category nested in <see cref="CloneTubeState"/>.
/// </summary>
public abstract partial class CloneTubeState
{
    /// <summary>
    /// Base for the clone tube states in which the player is inside the tube.
    /// </summary>
    public abstract class IsInTubeState : CloneTubeState
    {
    }
}
