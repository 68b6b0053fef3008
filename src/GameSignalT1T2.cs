using System;
using System.Collections.Generic;

/// <summary>
/// A list of listeners taking two arguments; AddListener hands back the subscription, whose
/// Dispose removes the listener again.
/// </summary>
public partial class GameSignal<T1, T2>
{
    private readonly List<Action<T1, T2>> listeners = new List<Action<T1, T2>>();

    public IDisposable AddListener(Action<T1, T2> listener)
    {
        listeners.Add(listener);
        return new GameSignal.Subscription(() => listeners.Remove(listener));
    }

    public void Register(Action<T1, T2> listener) => listeners.Add(listener);

    public void Unregister(Action<T1, T2> listener) => listeners.Remove(listener);

    public void Invoke(T1 first, T2 second)
    {
        foreach (Action<T1, T2> listener in listeners.ToArray())
        {
            listener(first, second);
        }
    }
}
