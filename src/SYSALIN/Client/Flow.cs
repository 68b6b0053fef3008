namespace SYSALIN.Client
{
    public enum Flow
    {
        Loading,
        Lobby,
        InGame,
        Results,
    }
}
