using System;
using SYSALIN.Network;

/// <summary>
/// Subscribing to an EventVariable for as long as a listener collection lives.
/// </summary>
public static class EventVariableListenerExtensions
{
    /// <summary>
    /// Calls the handler on each change of the variable until the listeners unsubscribe all.
    /// </summary>
    public static void Subscribe<T>(this EventVariable<T> variable, AutoUnsubscribeCollection listeners, Action<T> handler)
    {
        if (variable == null || handler == null)
        {
            return;
        }

        variable.Subscribe(handler);
        listeners?.Add(() => variable.Unsubscribe(handler));
    }
}
