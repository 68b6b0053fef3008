using System;

/// <summary>
/// The server's queue figures as last reported: the client's place, the queue's length, the
/// players already playing and how long the queue stays open.
/// </summary>
[Serializable]
public class ServerStatistics
{
    public int QueuePosition;
    public int QueueLength;
    public int ActiveUserCount;
    public bool QueueEnabled;
    public int SecondsUntilQueueDisabled;
}
