using System;

/// <summary>
/// GameSignal as the subscribers that chain their subscriptions read it.
/// </summary>
public partial class GameSignal
{
    public IDisposable Do(Action listener) => AddListener(listener);
}
