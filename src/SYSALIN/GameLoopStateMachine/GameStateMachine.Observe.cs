using System.Collections.Generic;

namespace SYSALIN.GameLoopStateMachine
{
    public partial class GameStateMachine
    {
        private readonly Dictionary<object, GameStateHandler> _observers = new Dictionary<object, GameStateHandler>();

        /// <summary>
        /// Calls the handler on each state change for as long as the owner lives: an owner that is a
        /// destroyed Unity object is dropped at the next change instead of being called. Observing
        /// again with the same owner replaces its handler.
        /// </summary>
        public void Observe(object owner, GameStateHandler handler)
        {
            Ignore(owner);

            GameStateHandler relay = null;
            relay = (oldState, newState) =>
            {
                if (owner is UnityEngine.Object unityOwner && unityOwner == null)
                {
                    OnStateChanged -= relay;
                    _observers.Remove(owner);
                    return;
                }

                handler(oldState, newState);
            };

            _observers[owner] = relay;
            OnStateChanged += relay;
        }

        /// <summary>
        /// Stops calling the handler the owner observes with, if any.
        /// </summary>
        public void Ignore(object owner)
        {
            if (_observers.TryGetValue(owner, out GameStateHandler relay))
            {
                OnStateChanged -= relay;
                _observers.Remove(owner);
            }
        }
    }
}
