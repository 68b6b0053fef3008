using System;

/// <summary>
/// GameSignal with two arguments as the subscribers that chain their subscriptions read it.
/// </summary>
public partial class GameSignal<T1, T2>
{
    public IDisposable On(Action<T1, T2> listener) => AddListener(listener);
}
