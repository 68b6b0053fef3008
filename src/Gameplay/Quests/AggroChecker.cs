using System;
using SYSALIN.Game.Player;

namespace Gameplay.Quests
{
    /// <summary>
    /// Tells its subscribers which player a source (a turret, a pet drone) has aggro on; null
    /// when it has none.
    /// </summary>
    public class AggroChecker<T>
    {
        public T Source;

        public Player Target { get; private set; }

        private event Action<T, Player> OnAggroChanged;

        public IDisposable Subscribe(Action<T, Player> handler)
        {
            OnAggroChanged += handler;
            return new Subscription(this, handler);
        }

        /// <summary>
        /// Keeps the player the source now targets and tells the subscribers.
        /// </summary>
        public void SetTarget(Player target)
        {
            Target = target;
            OnAggroChanged?.Invoke(Source, target);
        }

        private sealed class Subscription : IDisposable
        {
            private AggroChecker<T> _checker;
            private readonly Action<T, Player> _handler;

            public Subscription(AggroChecker<T> checker, Action<T, Player> handler)
            {
                _checker = checker;
                _handler = handler;
            }

            public void Dispose()
            {
                if (_checker == null)
                    return;
                _checker.OnAggroChanged -= _handler;
                _checker = null;
            }
        }
    }
}
