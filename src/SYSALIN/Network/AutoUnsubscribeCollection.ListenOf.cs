using System;

namespace SYSALIN.Network
{
    public partial class AutoUnsubscribeCollection
    {
        /// <summary>
        /// Subscribes to the one-argument channel as the builder describes; the action is handed the
        /// published value, and the subscription is undone with the rest of this collection.
        /// </summary>
        public void Listen<T>(Channel<T> channel, Func<ChannelListenBuilder<T>, ChannelListenBuilder<T>> build)
        {
            if (channel == null || build == null)
                return;
            var listener = build(new ChannelListenBuilder<T>());
            Action<T> handler = null;
            handler = value =>
            {
                if (listener.EnableCheck != null && !listener.EnableCheck())
                    return;
                if (!listener.Options.Persistent)
                    channel.Unsubscribe(handler);
                listener.Action?.Invoke(value);
            };
            channel.Subscribe(handler, this);
        }

        /// <summary>
        /// Undoes every subscription made through this collection (the listeners it holds), leaving
        /// the collection itself usable for new ones.
        /// </summary>
        public void UnsubscribeChildren() => UnsubscribeAll();
    }

    /// <summary>
    /// What a one-argument channel listener does: its action on the published value, the check
    /// that must hold for it to run, and its options.
    /// </summary>
    public class ChannelListenBuilder<T>
    {
        public Func<bool> EnableCheck;
        public Action<T> Action;
        public ChannelListenOptions Options = new ChannelListenOptions();

        public ChannelListenBuilder<T> WithEnableCheck(Func<bool> check)
        {
            EnableCheck = check;
            return this;
        }

        public ChannelListenBuilder<T> WithOptions(Func<ChannelListenOptions, ChannelListenOptions> options)
        {
            if (options != null)
                Options = options(Options);
            return this;
        }

        public ChannelListenBuilder<T> WithAction(Action<T> action)
        {
            Action = action;
            return this;
        }

        public ChannelListenBuilder<T> WithAction(Action action)
        {
            Action = action == null ? null : _ => action();
            return this;
        }
    }
}
