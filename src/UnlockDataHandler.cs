using System.Collections.Generic;

/// <summary>
/// The local player's unlocked items: the dances in the order they were unlocked, and the queue of items still to come.
/// </summary>
public class UnlockDataHandler
{
    private static UnlockDataHandler _instance;

    public static UnlockDataHandler Instance
    {
        get => _instance ??= new UnlockDataHandler();
        set => _instance = value;
    }

    /// <summary>
    /// Ids the player has unlocked, dances among them, oldest first.
    /// </summary>
    public List<GUIDUnion> unlockedGuids = new List<GUIDUnion>();

    public UnlockQueue UnlockQueue = new UnlockQueue();

    public bool PlayerHasGuid(GUIDUnion guid)
    {
        return unlockedGuids.Contains(guid);
    }

    /// <summary>
    /// The place of the id among the player's unlocks; for an id the player has not unlocked
    /// (such as PlayerContainer.GUID), the last place, so that what comes next sorts after every unlock.
    /// </summary>
    public int GetDanceUnlockIndex(GUIDUnion guid)
    {
        int index = unlockedGuids.IndexOf(guid);
        return index >= 0 ? index : unlockedGuids.Count - 1;
    }
}
