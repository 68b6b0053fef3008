namespace Gameplay.Chat
{
    /// <summary>
    /// Which channel a chat message went to: the whole session, the player's party or the
    /// player's team. The log tints each message by it and shows the player name only for global
    /// and party messages.
    /// </summary>
    public enum ChatContext
    {
        GLOBAL,
        PARTY,
        TEAM
    }
}
