/*
 * A notification channel with no arguments, on a bus. Handlers subscribe through the event or
 * through Subscribe, and Publish calls them in the order they subscribed. An optional
 * AutoUnsubscribeCollection records how to undo each subscription.
 */
using System;

namespace SYSALIN.Network
{
    /// <summary>
    /// Channel without arguments: a plain notification, kept local like the two- and
    /// three-argument channels.
    /// </summary>
    public class Channel : AbstractChannel
    {
        private Action _actionEvent;

        public event Action actionEvent
        {
            add => _actionEvent += value;
            remove => _actionEvent -= value;
        }

        public Channel() : base() { }

        public Channel(AbstractBus bus) : base(bus) { }

        public void Publish()
        {
            // With no subscribers the delegate is null, and publishing does nothing.
            _actionEvent?.Invoke();
        }

        /// <summary>
        /// Subscribes the handler, unsubscribed with the collection when one is given.
        /// </summary>
        public void Listen(Action a, AutoUnsubscribeCollection listeners = null) => Subscribe(a, listeners);

        public void Subscribe(Action a, AutoUnsubscribeCollection listeners = null)
        {
            _actionEvent += a;
            // The collection gets a closure that unsubscribes this exact handler when it runs.
            listeners?.autoUnsubscribe.Add(() => Unsubscribe(a));
        }

        public void Unsubscribe(Action a)
        {
            // Removing a delegate that was subscribed twice takes away only one of its entries.
            _actionEvent -= a;
        }

        public override int VerifySubscribers()
        {
            // Counts invocation-list entries, so a handler subscribed twice counts twice.
            return _actionEvent?.GetInvocationList().Length ?? 0;
        }

        public override string Subscribers()
        {
            var subs = _actionEvent?.GetInvocationList();

            if (subs == null || subs.Length < 1)
                return $"No subscribers on channel {Id}.";

            var output = $"{subs.Length} subscribers on channel {Id}:\n";
            foreach (var sub in subs)
                output += $"\t{sub.Method.DeclaringType}.{sub.Method.Name}.\n";
            return output;
        }
    }
}
