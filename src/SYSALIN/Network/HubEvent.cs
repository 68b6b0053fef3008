using System;

namespace SYSALIN
{
    /// <summary>
    /// A static event of the hubs (EventController, MessageController): Publish calls every
    /// subscribed handler in order; Subscribe hands back the subscription that removes it.
    /// </summary>
    public class HubEvent
    {
        private Action _handlers;

        public void Publish()
        {
            _handlers?.Invoke();
        }

        public IDisposable Subscribe(Action handler)
        {
            _handlers += handler;
            return new HubSubscription(() => _handlers -= handler);
        }
    }

    /// <summary>
    /// A hub event carrying one value.
    /// </summary>
    public class HubEvent<T>
    {
        private Action<T> _handlers;

        public void Publish(T value)
        {
            _handlers?.Invoke(value);
        }

        public IDisposable Subscribe(Action<T> handler)
        {
            _handlers += handler;
            return new HubSubscription(() => _handlers -= handler);
        }
    }

    /// <summary>
    /// A hub event carrying two values.
    /// </summary>
    public class HubEvent<T1, T2>
    {
        private Action<T1, T2> _handlers;

        public void Publish(T1 first, T2 second)
        {
            _handlers?.Invoke(first, second);
        }

        public IDisposable Subscribe(Action<T1, T2> handler)
        {
            _handlers += handler;
            return new HubSubscription(() => _handlers -= handler);
        }
    }

    /// <summary>
    /// A hub event carrying three values.
    /// </summary>
    public class HubEvent<T1, T2, T3>
    {
        private Action<T1, T2, T3> _handlers;

        public void Publish(T1 first, T2 second, T3 third)
        {
            _handlers?.Invoke(first, second, third);
        }

        public IDisposable Subscribe(Action<T1, T2, T3> handler)
        {
            _handlers += handler;
            return new HubSubscription(() => _handlers -= handler);
        }
    }
}
