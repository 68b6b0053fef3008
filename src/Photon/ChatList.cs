using System.Collections.Generic;

/// <summary>
/// The chat lines of the session, oldest first.
/// </summary>
public static class ChatList
{
    public static readonly List<string> List = new List<string>();
}
