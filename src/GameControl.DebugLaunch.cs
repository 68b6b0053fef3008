/// <summary>
/// GameControl's launch state: whether this run reuses a scene that was already set up.
/// </summary>
public partial class GameControl
{
    /// <summary>
    /// How the game was launched; Reuused is set when the loaded scene is reused rather than set up anew.
    /// </summary>
    public class LaunchState
    {
        public bool Reuused;
    }

    public static readonly LaunchState DebugLaunchState = new LaunchState();
}
