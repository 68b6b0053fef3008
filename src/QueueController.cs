using System.Collections;
using ToolClasses;
using UnityEngine.Events;

/// <summary>
/// The client's place in the server queue: joining and leaving it, the last statistics, and
/// whether this client is banned. Listeners are told when the client enters the queue.
/// </summary>
public class QueueController : Singleton<QueueController>
{
    public static QueueController Singleton => Instance;

    public UnityEvent<bool> OnQueueStateChanged = new UnityEvent<bool>();

    public ServerStatistics stats = new ServerStatistics();
    public bool IsInQueue { get; private set; }
    public bool IsBanned;
    public bool IsBannedUIShown { get; private set; }

    public void InitServer()
    {
        IsInQueue = true;
        OnQueueStateChanged.Invoke(true);
    }

    public void LeaveQueue()
    {
        IsInQueue = false;
    }

    public IEnumerator ShowBannedUI()
    {
        yield return null;
        IsBannedUIShown = IsBanned;
    }
}
