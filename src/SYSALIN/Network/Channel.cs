/*
 * Provides typed publish/subscribe channels that carry one, two or three values. Each is backed by
 * a multicast delegate that Publish invokes synchronously. Subscribe adds a handler and, when an
 * AutoUnsubscribeCollection is passed, registers a closure there that later removes that same
 * handler; Listen just forwards to Subscribe. Only the one-value channel does streaming work: when
 * it is built with a bus and its payload class derives from AbstractCloneStarObject, it activates
 * its Id on the ModelStreamingManager on each subscribe, deactivates it when Unsubscribe leaves no
 * handlers, and copies each published value into BusIPC. Subscribers builds a readable list of the
 * attached handlers.
 */
using System;

namespace SYSALIN.Network
{
    public class Channel<T> : AbstractChannel
    {
        /// <summary>
        /// Null until the first handler is added and again after the last one is removed, which is
        /// why every read uses ?. or ??.
        /// </summary>
        private Action<T> _actionEvent;

        public event Action<T> actionEvent
        {
            // Adding through the event activates streaming like Subscribe but registers no
            // auto-unsubscribe. Removing through it skips the zero-subscriber deactivation that
            // Unsubscribe performs.
            add
            {
                _actionEvent += value;
                if (isCGObject0)
                {
                    (Bus as ModelStreamingManager).ActivateChannel(Id);
                }
            }
            remove => _actionEvent -= value;
        }

        /// <summary>
        /// Fixed at construction. It is true only when T is a class deriving from
        /// AbstractCloneStarObject, so interface and value-type payloads never stream.
        /// </summary>
        public readonly bool isCGObject0;

        /// <summary>
        /// Leaves isCGObject0 false, so a channel built this way never activates streaming or
        /// writes to BusIPC.
        /// </summary>
        public Channel() : base() { }

        public Channel(AbstractBus bus) : base(bus) { isCGObject0 = typeof(T).IsSubclassOf(typeof(AbstractCloneStarObject)); }

        public void Publish(T t)
        {
            // Local handlers run before the BusIPC write, so an exception from any handler stops
            // the remaining handlers and skips the write.
            _actionEvent?.Invoke(t);

            if (isCGObject0)
                BusIPC.AddValue(Id, t);
        }

        /// <summary>
        /// Subscribes the handler, unsubscribed with the collection when one is given.
        /// </summary>
        public void Listen(Action<T> a, AutoUnsubscribeCollection listeners = null) => Subscribe(a, listeners);

        /// <summary>
        /// Adding the same handler twice stores two entries; each Publish then calls it twice, and
        /// each Unsubscribe removes one of them.
        /// </summary>
        public void Subscribe(Action<T> a, AutoUnsubscribeCollection listeners = null)
        {
            _actionEvent += a;

            // Activation is requested on every subscribe, not just the first, and this requires
            // Bus to be a ModelStreamingManager.
            if (isCGObject0)
            {
                (Bus as ModelStreamingManager).ActivateChannel(Id);
            }

            // The closure captures this exact delegate, so the collection later removes the same
            // entry that was added here.
            listeners?.autoUnsubscribe.Add(() => Unsubscribe(a));
        }

        public override int VerifySubscribers()
        {
            // Counts delegate entries, so a handler subscribed twice counts as two; returns 0 when
            // nothing is attached.
            return _actionEvent?.GetInvocationList().Length ?? 0;
        }

        public void Unsubscribe(Action<T> a)
        {
            _actionEvent -= a;

            if (isCGObject0)
            {
                // Deactivates only once the count reaches zero. With handlers A and B attached,
                // removing A keeps the channel active, and removing B then deactivates it.
                if (VerifySubscribers() == 0)
                    (Bus as ModelStreamingManager).DeactivateChannel(Id);
            }
        }

        public override string Subscribers()
        {
            var subs = _actionEvent?.GetInvocationList();

            // A null delegate and an empty invocation list both give the no-subscriber message.
            if(subs == null || subs.Length < 1)
                return ($"No subscribers on channel {Id}.");

            var output = $"{subs.Length} subscribers on channel {Id}:\n";

            for (int i = 0; i < subs.Length; i++)
            {
                // Each line gives the handler's declaring type and method name, so two handlers
                // yield the header "2 subscribers on channel X:" followed by two tab-indented
                // lines.
                output += $"\t{subs[i].Method.DeclaringType}.{subs[i].Method.Name}.\n";
            }

            return output;
        }
    }

    /// <summary>
    /// Two-value channel without streaming: Publish only calls the attached handlers.
    /// </summary>
    public class Channel<T, TU> : AbstractChannel
    {
        private Action<T, TU> _actionEvent;

        public event Action<T, TU> actionEvent
        {
            add => _actionEvent += value;
            remove => _actionEvent -= value;
        }

        public Channel(AbstractBus bus) : base(bus) { }

        public void Publish(T t, TU tu)
        {
            _actionEvent?.Invoke(t, tu);
        }

        /// <summary>
        /// Subscribes the handler, unsubscribed with the collection when one is given.
        /// </summary>
        public void Listen(Action<T, TU> a, AutoUnsubscribeCollection listeners = null) => Subscribe(a, listeners);

        public void Subscribe(Action<T, TU> a, AutoUnsubscribeCollection listeners = null)
        {
            _actionEvent += a;
            listeners?.autoUnsubscribe.Add(() => Unsubscribe(a));
        }

        public override int VerifySubscribers()
        {
            return _actionEvent?.GetInvocationList().Length ?? 0;
        }

        public void Unsubscribe(Action<T, TU> a)
        {
            _actionEvent -= a;
        }

        public override string Subscribers()
        {
            var subs = _actionEvent?.GetInvocationList();

            if (subs == null || subs.Length < 1)
                return ($"No subscribers on channel {Id}.");

            var output = $"{subs.Length} subscribers on channel {Id}:\n";

            for (int i = 0; i < subs.Length; i++)
            {
                output += $"\t{subs[i].Method.DeclaringType}.{subs[i].Method.Name}.\n";
            }

            return output;
        }
    }

    public class Channel<T, TU, TV> : AbstractChannel
    {
        private Action<T, TU, TV> _actionEvent;

        public event Action<T, TU, TV> actionEvent
        {
            add => _actionEvent += value;
            remove => _actionEvent -= value;
        }

        /// <summary>
        /// Derived from the type names in the Id rather than from T, TU and TV.
        /// </summary>
        public readonly bool isCGObject0, isCGObject1, isCGObject2;

        public Channel(AbstractBus bus) : base(bus) 
        {
            // Requires an Id with at least four underscore-separated parts. Part 0 is ignored, and
            // parts 1 to 3 must be names that Type.GetType resolves; otherwise the indexing or the
            // IsSubclassOf call on a null type throws.
            var types = Id.Split('_');
            isCGObject0 = Type.GetType(types[1]).IsSubclassOf(typeof(AbstractCloneStarObject));
            isCGObject1 = Type.GetType(types[2]).IsSubclassOf(typeof(AbstractCloneStarObject));
            isCGObject2 = Type.GetType(types[3]).IsSubclassOf(typeof(AbstractCloneStarObject));
        }

        public void Publish(T t, TU tu, TV tv)
        {
            _actionEvent?.Invoke(t, tu, tv);
        }
        
        public override int VerifySubscribers()
        {
            return _actionEvent?.GetInvocationList().Length ?? 0;
        }

        /// <summary>
        /// Subscribes the handler, unsubscribed with the collection when one is given.
        /// </summary>
        public void Listen(Action<T, TU, TV> a, AutoUnsubscribeCollection listeners = null) => Subscribe(a, listeners);

        public void Subscribe(Action<T, TU, TV> a, AutoUnsubscribeCollection listeners = null)
        {
            _actionEvent += a;
            listeners?.autoUnsubscribe.Add(() => Unsubscribe(a));
        }

        public void Unsubscribe(Action<T, TU, TV> a)
        {
            _actionEvent -= a;
        }

        public override string Subscribers()
        {
            var subs = _actionEvent?.GetInvocationList();

            if (subs == null || subs.Length < 1)
                return ($"No subscribers on channel {Id}.");

            var output = $"{subs.Length} subscribers on channel {Id}:\n";

            for (int i = 0; i < subs.Length; i++)
            {
                output += $"\t{subs[i].Method.DeclaringType}.{subs[i].Method.Name}.\n";
            }

            return output;
        }
    }
}
