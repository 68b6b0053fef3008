/// <summary>
/// The one space manager of the running game, for callers that reach it as an object.
/// </summary>
public partial class SpaceManager
{
    private static SpaceManager instance;

    /// <summary>
    /// The running game's space manager, made on first use.
    /// </summary>
    public static SpaceManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SpaceManager();
            }
            return instance;
        }
    }
}
