public partial class GameSettings
{
    /// <summary>
    /// The player signed in on this machine, with their ship; null until sign-in completes.
    /// </summary>
    public static LoggedInPlayer LoggedInPlayer { get; set; }
}
