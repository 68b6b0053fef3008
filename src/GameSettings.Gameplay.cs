/// <summary>
/// GameSettings' gameplay values.
/// </summary>
public partial class GameSettings
{
    /// <summary>
    /// The gameplay values of the settings.
    /// </summary>
    [System.Serializable]
    public class GameplayValues
    {
        public bool headBob = true;
    }

    /// <summary>
    /// The settings in use (short for get).
    /// </summary>
    public static GameSettings S => get;

    public GameplayValues gameplay = new GameplayValues();
}
