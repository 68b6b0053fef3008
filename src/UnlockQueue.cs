using System.Collections.Generic;

/// <summary>
/// Items waiting to be unlocked for the player, in the order they will be unlocked.
/// </summary>
public class UnlockQueue
{
    public List<GUIDUnion> entries = new List<GUIDUnion>();

    /// <summary>
    /// The place of the id in the queue; false when it is not queued.
    /// </summary>
    public bool TryGetGUIDIndexInQueue(GUIDUnion guid, out int index)
    {
        index = entries.IndexOf(guid);
        return index >= 0;
    }
}
