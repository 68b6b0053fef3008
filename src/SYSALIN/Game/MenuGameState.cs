namespace SYSALIN.Game
{
    /// <summary>
    /// Where Animation.LoadGame takes the game from a menu: ToLobby leaves the end-of-match tally for the lobby.
    /// </summary>
    public enum MenuGameState
    {
        ToLobby,
    }
}
