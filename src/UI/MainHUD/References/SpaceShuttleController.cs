using System;
using SYSALIN.Network;
using UnityEngine;

/// <summary>
/// The local player's jetpack controls as the HUD reads them: the last dash, whether the
/// jetpack can be used, and whether it is stuck.
/// </summary>
public class SpaceShuttleController : MonoBehaviour
{
    /// <summary>
    /// The duration of the last dash; raised on each dash.
    /// </summary>
    public readonly Observed<float> JetpackDash = new Observed<float>();

    /// <summary>
    /// Whether the jetpack can be used now.
    /// </summary>
    public readonly Observed<bool> JetpackUsable = new Observed<bool>();

    /// <summary>
    /// Whether the jetpack is stuck and cannot fly.
    /// </summary>
    public bool JetpackIsStuck;

    /// <summary>
    /// A value that tells its listeners each time it is set.
    /// </summary>
    public class Observed<T>
    {
        public T Value { get; private set; }

        public event Action<T> onValueChanged;

        private event Action<T, T> changedFrom;

        /// <summary>
        /// Keeps the value and tells the listeners, the new value first.
        /// </summary>
        public void Set(T value)
        {
            T previous = Value;
            Value = value;
            onValueChanged?.Invoke(value);
            changedFrom?.Invoke(value, previous);
        }

        /// <summary>
        /// Calls the handler with the new and the previous value on each set, until the
        /// listeners unsubscribe all.
        /// </summary>
        public void Subscribe(AutoUnsubscribeCollection listeners, Action<T, T> handler)
        {
            if (handler == null)
            {
                return;
            }

            changedFrom += handler;
            listeners?.Add(() => changedFrom -= handler);
        }
    }
}
