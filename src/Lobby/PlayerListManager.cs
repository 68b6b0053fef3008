using System;
using Photon.Realtime;

/// <summary>
/// The players the lobby lists: the friends who can be invited.
/// </summary>
public class PlayerListManager
{
    private static PlayerListManager _instance;

    public static PlayerListManager Instance => _instance ??= new PlayerListManager();

    public readonly InvitableFriendList InvitableFriends = new InvitableFriendList();

    /// <summary>
    /// Reloads the friends list, then runs the action.
    /// </summary>
    public void ReloadFriends(Action onLoaded)
    {
        InvitableFriends.Reloads++;
        onLoaded?.Invoke();
    }

    /// <summary>
    /// The friends who can be invited; a head is made for each player shown.
    /// </summary>
    public class InvitableFriendList
    {
        public int Reloads;

        public event Action<Player> PlayerHeadCreated;

        public void CreatePlayerHead(Player player) => PlayerHeadCreated?.Invoke(player);
    }
}
