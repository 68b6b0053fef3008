using System;
using System.Runtime.CompilerServices;

namespace SYSALIN.Network
{
    /// <summary>
    /// A listener on the typed game-event bus of event type T: while it lives (until Dispose) its
    /// handler runs each time an event of that type is raised through <see cref="Raise"/>. An event
    /// type may bind itself to its source in its static constructor, which runs when the first
    /// listener of that type is made.
    /// </summary>
    public sealed class GameEventListener<T> : IDisposable
    {
        private static event Action<T> Raised;

        private Action<T> _handler;

        /// <summary>
        /// The object that listens (for log lines).
        /// </summary>
        public object Owner { get; }

        public GameEventListener(object owner, Action handler)
        {
            RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
            Owner = owner;
            if (handler != null)
            {
                _handler = _ => handler();
                Raised += _handler;
            }
        }

        /// <summary>
        /// Runs the handler of every live listener of type T.
        /// </summary>
        public static void Raise(T gameEvent)
        {
            Raised?.Invoke(gameEvent);
        }

        /// <summary>
        /// Stops listening; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_handler != null)
            {
                Raised -= _handler;
                _handler = null;
            }
        }
    }
}
