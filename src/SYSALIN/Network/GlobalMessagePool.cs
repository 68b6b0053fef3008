using System;
using Gameplay.Enhancements;

namespace SYSALIN.Network
{
    /// <summary>
    /// Messages by their type, on the game's message bus (<see cref="BareMessenger"/>): whoever
    /// publishes a message reaches every listener of its type.
    /// </summary>
    public static class GlobalMessagePool
    {
        /// <summary>
        /// Listens to messages of type <typeparamref name="T"/> until the subscription is dropped.
        /// </summary>
        public static MessageSubscription Listen<T>(Action<T> listener)
        {
            BareMessenger.Subscribe(listener);
            return new MessageSubscription(() => BareMessenger.Unsubscribe(listener));
        }

        public static void Publish<T>(T message)
        {
            BareMessenger.Publish(message);
        }
    }

    /// <summary>
    /// A listener of the message pool; <see cref="Unsubscribe"/> drops it.
    /// </summary>
    public class MessageSubscription
    {
        public readonly Action Unsubscribe;

        public MessageSubscription(Action unsubscribe)
        {
            Unsubscribe = unsubscribe;
        }
    }
}
