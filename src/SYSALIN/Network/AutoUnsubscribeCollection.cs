using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace SYSALIN.Network
{
    /// <summary>
    /// Keeps the undo step of every subscription its owner makes (channels, C# events, UnityEvents,
    /// input actions, disposable subscriptions) and runs them all on UnsubscribeAll or Dispose, so
    /// the owner drops every handler in one call when it is disabled or destroyed.
    /// </summary>
    [Serializable]
    public class AutoUnsubscribeCollection : IDisposable
    {
        /// <summary>
        /// One entry per subscription; each entry removes that subscription. Channels add to it
        /// directly when they are handed this collection.
        /// </summary>
        public readonly List<Action> autoUnsubscribe = new List<Action>();

        private readonly Dictionary<InputAction, List<Action>> _inputActions = new Dictionary<InputAction, List<Action>>();

        /// <summary>
        /// Name shown in log lines instead of the owner's name.
        /// </summary>
        public string DebugNameOverride { get; set; }

        /// <summary>
        /// False after Disable: input handlers added through Add(InputAction, ...) stay subscribed
        /// but do not run until Enable.
        /// </summary>
        public bool IsEnabled { get; private set; } = true;

        public int Count => autoUnsubscribe.Count;

        public static AutoUnsubscribeCollection Obtain(object owner)
        {
            return new AutoUnsubscribeCollection { DebugNameOverride = owner?.ToString() };
        }

        public static AutoUnsubscribeCollection Create(GameObject owner)
        {
            return new AutoUnsubscribeCollection { DebugNameOverride = owner != null ? owner.name : null };
        }

        /// <summary>
        /// Unsubscribes everything in the collection; a null collection is ignored.
        /// </summary>
        public static void Unsubscribe(AutoUnsubscribeCollection collection)
        {
            collection?.UnsubscribeAll();
        }

        /// <summary>
        /// Adds the step that undoes a subscription made elsewhere, e.g. <c>() => X.Event -= Handler</c>.
        /// </summary>
        public void Add(Action unsubscribe)
        {
            if (unsubscribe != null)
                autoUnsubscribe.Add(unsubscribe);
        }

        /// <summary>
        /// Adds a subscription handle; it is disposed on UnsubscribeAll.
        /// </summary>
        public void Add(IDisposable subscription)
        {
            if (subscription != null)
                autoUnsubscribe.Add(subscription.Dispose);
        }

        public AutoUnsubscribeCollection Subscribe(IDisposable subscription)
        {
            Add(subscription);
            return this;
        }

        public void Bind(IDisposable subscription) => Add(subscription);

        /// <summary>
        /// Subscribes the handlers to the action's performed and canceled callbacks; they run only
        /// while the collection is enabled.
        /// </summary>
        public void Add(InputAction action, Action<InputAction.CallbackContext> performed, Action<InputAction.CallbackContext> canceled)
        {
            if (action == null)
                return;
            Action<InputAction.CallbackContext> onPerformed = context => { if (IsEnabled) performed?.Invoke(context); };
            Action<InputAction.CallbackContext> onCanceled = context => { if (IsEnabled) canceled?.Invoke(context); };
            action.performed += onPerformed;
            action.canceled += onCanceled;
            Action undo = () =>
            {
                action.performed -= onPerformed;
                action.canceled -= onCanceled;
            };
            if (!_inputActions.TryGetValue(action, out var undos))
                _inputActions[action] = undos = new List<Action>();
            undos.Add(undo);
            autoUnsubscribe.Add(undo);
        }

        /// <summary>
        /// Removes every handler that Add subscribed to this input action.
        /// </summary>
        public void Remove(InputAction action)
        {
            if (action == null || !_inputActions.TryGetValue(action, out var undos))
                return;
            _inputActions.Remove(action);
            foreach (var undo in undos)
            {
                autoUnsubscribe.Remove(undo);
                undo();
            }
        }

        public void Enable() => IsEnabled = true;

        public void Disable() => IsEnabled = false;

        public void Subscribe(Channel channel, Action handler)
        {
            channel?.Subscribe(handler, this);
        }

        public void Subscribe<T>(Channel<T> channel, Action<T> handler)
        {
            channel?.Subscribe(handler, this);
        }

        public void Subscribe<T, TU>(Channel<T, TU> channel, Action<T, TU> handler)
        {
            channel?.Subscribe(handler, this);
        }

        public void Subscribe<T, TU, TV>(Channel<T, TU, TV> channel, Action<T, TU, TV> handler)
        {
            channel?.Subscribe(handler, this);
        }

        /// <summary>
        /// Reads the channel when subscribing, so a source that is not there yet (a singleton not
        /// yet created) is skipped instead of throwing.
        /// </summary>
        public void Subscribe(Func<Channel> channel, Action handler) => Subscribe(SafeGet(channel), handler);

        public void Subscribe<T>(Func<Channel<T>> channel, Action<T> handler) => Subscribe(SafeGet(channel), handler);

        public void Subscribe<T, TU>(Func<Channel<T, TU>> channel, Action<T, TU> handler) => Subscribe(SafeGet(channel), handler);

        public void Subscribe<T, TU, TV>(Func<Channel<T, TU, TV>> channel, Action<T, TU, TV> handler) => Subscribe(SafeGet(channel), handler);

        public void Subscribe(UnityEvent unityEvent, UnityAction handler)
        {
            if (unityEvent == null)
                return;
            unityEvent.AddListener(handler);
            autoUnsubscribe.Add(() => unityEvent.RemoveListener(handler));
        }

        public void Subscribe<T>(UnityEvent<T> unityEvent, UnityAction<T> handler)
        {
            if (unityEvent == null)
                return;
            unityEvent.AddListener(handler);
            autoUnsubscribe.Add(() => unityEvent.RemoveListener(handler));
        }

        public void Subscribe(Func<UnityEvent> unityEvent, UnityAction handler) => Subscribe(SafeGet(unityEvent), handler);

        public void Subscribe<T>(Func<UnityEvent<T>> unityEvent, UnityAction<T> handler) => Subscribe(SafeGet(unityEvent), handler);

        /// <summary>
        /// Subscribes to the bus channel named by the last part of eventName ("SfxBus.SystemMessage"
        /// finds the channel SystemMessage or OnSystemMessage).
        /// </summary>
        public void Subscribe(AbstractBus bus, string eventName, Action handler) => SubscribeByName(bus, eventName, handler);

        public void Subscribe<T>(AbstractBus bus, string eventName, Action<T> handler) => SubscribeByName(bus, eventName, handler);

        public void Subscribe<T, TU>(AbstractBus bus, string eventName, Action<T, TU> handler) => SubscribeByName(bus, eventName, handler);

        public void Subscribe<T, TU, TV>(AbstractBus bus, string eventName, Action<T, TU, TV> handler) => SubscribeByName(bus, eventName, handler);

        /// <summary>
        /// Subscribes to the named channel of the current game's model bus.
        /// </summary>
        public void Subscribe<T>(string eventName, Action<T> handler) => SubscribeByName(SYSALIN.Game.ClientGame.Current?.ModelEventBus, eventName, handler);

        /// <summary>
        /// Runs a subscription whose undo the caller keeps itself; an exception is logged rather
        /// than stopping the caller's setup.
        /// </summary>
        public void SubscribeSafe(Action subscribe)
        {
            try
            {
                subscribe?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Runs every undo step once, newest first, and empties the collection. An exception in one
        /// step is logged and the rest still run.
        /// </summary>
        public void UnsubscribeAll()
        {
            var undos = autoUnsubscribe.ToArray();
            autoUnsubscribe.Clear();
            _inputActions.Clear();
            for (int i = undos.Length - 1; i >= 0; i--)
            {
                try
                {
                    undos[i]();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public void Unsubscribe() => UnsubscribeAll();

        public void ClearSubscriptions() => UnsubscribeAll();

        public void Clear() => UnsubscribeAll();

        public void ReleaseAll() => UnsubscribeAll();

        public void UnbindAll() => UnsubscribeAll();

        public void DisconnectListeners() => UnsubscribeAll();

        public void Cleanup() => UnsubscribeAll();

        public void Dispose() => UnsubscribeAll();

        public override string ToString()
        {
            return $"{DebugNameOverride ?? nameof(AutoUnsubscribeCollection)} ({autoUnsubscribe.Count} subscriptions)";
        }

        private void SubscribeByName(AbstractBus bus, string eventName, Delegate handler)
        {
            if (bus == null || string.IsNullOrEmpty(eventName) || handler == null)
                return;
            var name = eventName.Substring(eventName.LastIndexOf('.') + 1);
            var field = bus.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance)
                ?? bus.GetType().GetField("On" + name, BindingFlags.Public | BindingFlags.Instance);
            var channel = field?.GetValue(bus);
            var subscribe = channel?.GetType().GetMethod("Subscribe", new[] { handler.GetType(), typeof(AutoUnsubscribeCollection) });
            if (subscribe == null)
            {
                Debug.LogWarning($"{this}: {bus.GetType().Name} has no channel {eventName} taking {handler.GetType().Name}");
                return;
            }
            subscribe.Invoke(channel, new object[] { handler, this });
        }

        private static T SafeGet<T>(Func<T> getter) where T : class
        {
            try
            {
                return getter?.Invoke();
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }
    }
}
