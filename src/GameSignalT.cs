using System;
using System.Collections.Generic;

/// <summary>
/// A list of listeners taking one argument; AddListener, On and Do hand back the subscription,
/// whose Dispose removes the listener again.
/// </summary>
public class GameSignal<T>
{
    private readonly List<Action<T>> listeners = new List<Action<T>>();

    public IDisposable AddListener(Action<T> listener)
    {
        listeners.Add(listener);
        return new GameSignal.Subscription(() => listeners.Remove(listener));
    }

    public IDisposable On(Action<T> listener) => AddListener(listener);

    /// <summary>
    /// Runs <paramref name="listener"/> each time the signal is raised, whatever its argument.
    /// </summary>
    public IDisposable Do(Action listener) => AddListener(_ => listener());

    public void Register(Action<T> listener) => listeners.Add(listener);

    public void Unregister(Action<T> listener) => listeners.Remove(listener);

    public void Invoke(T value)
    {
        foreach (Action<T> listener in listeners.ToArray())
        {
            listener(value);
        }
    }
}
