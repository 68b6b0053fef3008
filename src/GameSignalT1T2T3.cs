using System;
using System.Collections.Generic;

/// <summary>
/// A list of listeners taking three arguments; AddListener hands back the subscription, whose
/// Dispose removes the listener again.
/// </summary>
public class GameSignal<T1, T2, T3>
{
    private readonly List<Action<T1, T2, T3>> listeners = new List<Action<T1, T2, T3>>();

    public IDisposable AddListener(Action<T1, T2, T3> listener)
    {
        listeners.Add(listener);
        return new GameSignal.Subscription(() => listeners.Remove(listener));
    }

    public void Invoke(T1 first, T2 second, T3 third)
    {
        foreach (Action<T1, T2, T3> listener in listeners.ToArray())
        {
            listener(first, second, third);
        }
    }
}
