using System;

namespace SYSALIN
{
    /// <summary>
    /// One handler's registration on a hub event; disposing it removes the handler, once.
    /// </summary>
    public class HubSubscription : IDisposable
    {
        private Action _unsubscribe;

        public HubSubscription(Action unsubscribe)
        {
            _unsubscribe = unsubscribe;
        }

        public void Dispose()
        {
            var unsubscribe = _unsubscribe;
            _unsubscribe = null;
            unsubscribe?.Invoke();
        }
    }
}
