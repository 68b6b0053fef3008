/// <summary>
/// A player as matchmaking knows it: the account id and the name it shows.
/// </summary>
public class MatchmakingUser
{
    public MatchmakingUser(string guid, string name)
    {
        Guid = guid;
        Name = name;
    }

    public string Guid { get; }

    public string Name { get; }
}
