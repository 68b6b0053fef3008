using System.Collections;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace SYSALIN.Network
{
    /// <summary>
    /// Base of the model and view event buses: a component whose public channel fields carry the
    /// game's events. The root bus is the one the others hand on to.
    /// </summary>
    public abstract class AbstractBus : MonoBehaviour
    {
        protected bool isRoot;

        public Channel<bool> CursorVisibilityChanged;

        /// <summary>
        /// Drops the subscriptions the owner of the collection made on this bus's channels (the
        /// channels handed their undo steps to the collection).
        /// </summary>
        public void Unsubscribe(AutoUnsubscribeCollection listeners)
        {
            listeners?.UnsubscribeAll();
        }

        /// <summary>
        /// Makes each public channel field of the bus that is still empty. A one-argument channel
        /// is made without a bus, so it does not stream; the others are made on this bus.
        /// </summary>
        protected void CreateChannels()
        {
            foreach (var field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(AbstractChannel).IsAssignableFrom(field.FieldType) || field.GetValue(this) != null)
                {
                    continue;
                }

                var channelType = field.FieldType;
                var channel = channelType.IsGenericType && channelType.GetGenericTypeDefinition() == typeof(Channel<>)
                    ? System.Activator.CreateInstance(channelType)
                    : System.Activator.CreateInstance(channelType, new object[] { this });
                field.SetValue(this, channel);
            }
        }

        /// <summary>
        /// Drops every subscriber of every channel; the bus and its channels stay the same objects.
        /// </summary>
        public void UnregisterAll()
        {
            foreach (var field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(this) is AbstractChannel channel)
                    channel.GetType().GetField("_actionEvent", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(channel, null);
            }
        }

        /// <summary>
        /// Loop a bus runs as a coroutine while it is enabled; it waits one frame a turn until the
        /// token is cancelled. Events reach subscribers directly through the channels, so there is
        /// nothing queued to redirect here.
        /// </summary>
        protected IEnumerator RedirectEventsAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
                yield return null;
        }

        protected IEnumerator RedirectEventsAsyncStructs(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
                yield return null;
        }
    }
}
