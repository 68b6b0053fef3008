using System;
using System.Collections.Generic;

/// <summary>
/// A list of listeners without arguments; AddListener hands back the subscription, whose Dispose
/// removes the listener again.
/// </summary>
public partial class GameSignal
{
    private readonly List<Action> listeners = new List<Action>();

    public IDisposable AddListener(Action listener)
    {
        listeners.Add(listener);
        return new Subscription(() => listeners.Remove(listener));
    }

    public void Register(Action listener) => listeners.Add(listener);

    public void Unregister(Action listener) => listeners.Remove(listener);

    public void Invoke()
    {
        foreach (Action listener in listeners.ToArray())
        {
            listener();
        }
    }

    /// <summary>
    /// Runs its removal once, on the first Dispose.
    /// </summary>
    public sealed class Subscription : IDisposable
    {
        private Action remove;

        public Subscription(Action remove)
        {
            this.remove = remove;
        }

        public void Dispose()
        {
            remove?.Invoke();
            remove = null;
        }
    }
}
