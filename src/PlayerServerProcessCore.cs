/// <summary>
/// Where the local player's sign-in and matchmaking with the game's server stand.
/// </summary>
public class PlayerServerProcessCore
{
    public enum PLAYER_PROCESS
    {
        NONE,
        LOADING_PLAYERFAB,
        INITIALIZING,
        COMPLETE,
        INCOMPLETE,
        WAITING_FOR_MATCH,
        MATCH_FOUND,
        IN_MATCH,
        DISCONNECTED
    }

    public PLAYER_PROCESS Progress = PLAYER_PROCESS.NONE;
}
