using System.Collections.Generic;

public partial class GameSession
{
    /// <summary>
    /// The places of the scene's timeline the timers have reached, in order.
    /// </summary>
    public readonly List<string> TimilineEvents = new List<string>();

    /// <summary>
    /// How far through the scene's timeline the game is, as a fraction of the whole.
    /// </summary>
    public float TotalGameProgress;

    /// <summary>
    /// The tutorial under way in the session; null outside one.
    /// </summary>
    public SYSALIN.Game.TutorialInstance TutorialInstance;
}
