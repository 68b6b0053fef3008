using System;

namespace SYSALIN.Network
{
    public partial class AutoUnsubscribeCollection
    {
        /// <summary>
        /// Subscribes to the channel as the builder describes (an action, a check that must hold
        /// for it to run, and whether it stays after its first run); the subscription is undone
        /// with the rest of this collection.
        /// </summary>
        public void Listen(Channel channel, Func<ChannelListenBuilder, ChannelListenBuilder> build)
        {
            if (channel == null || build == null)
                return;
            var listener = build(new ChannelListenBuilder());
            Action handler = null;
            handler = () =>
            {
                if (listener.EnableCheck != null && !listener.EnableCheck())
                    return;
                if (!listener.Options.Persistent)
                    channel.Unsubscribe(handler);
                listener.Action?.Invoke();
            };
            channel.Subscribe(handler, this);
        }
    }

    /// <summary>
    /// What a channel listener does: its action, the check that must hold for it to run, and its
    /// options.
    /// </summary>
    public class ChannelListenBuilder
    {
        public Func<bool> EnableCheck;
        public Action Action;
        public ChannelListenOptions Options = new ChannelListenOptions();

        public ChannelListenBuilder WithEnableCheck(Func<bool> check)
        {
            EnableCheck = check;
            return this;
        }

        public ChannelListenBuilder WithOptions(Func<ChannelListenOptions, ChannelListenOptions> options)
        {
            if (options != null)
                Options = options(Options);
            return this;
        }

        public ChannelListenBuilder WithAction(Action action)
        {
            Action = action;
            return this;
        }
    }

    /// <summary>
    /// A channel listener's options: a persistent one stays after it runs, otherwise it runs once.
    /// </summary>
    public class ChannelListenOptions
    {
        public bool Persistent;

        public ChannelListenOptions Persist()
        {
            Persistent = true;
            return this;
        }
    }
}
