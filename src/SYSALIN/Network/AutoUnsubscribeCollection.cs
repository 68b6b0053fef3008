using System;
using System.Collections.Generic;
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
    public partial class AutoUnsubscribeCollection : IDisposable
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

        /// <summary>
        /// Disposes one subscription handle added earlier and forgets it.
        /// </summary>
        public void Unbind(IDisposable subscription)
        {
            if (subscription == null)
                return;
            var index = autoUnsubscribe.FindIndex(undo => ReferenceEquals(undo.Target, subscription));
            if (index < 0)
                return;
            autoUnsubscribe.RemoveAt(index);
            subscription.Dispose();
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
        /// Registers the handler for the named global event (Opsive's event bus); it is
        /// unregistered with the rest of the collection.
        /// </summary>
        public void Register(string eventName, Action handler)
        {
            Opsive.Shared.Events.EventHandler.RegisterEvent(eventName, handler);
            AddTagged(eventName, () => Opsive.Shared.Events.EventHandler.UnregisterEvent(eventName, handler));
        }

        public void Register<T>(string eventName, Action<T> handler)
        {
            Opsive.Shared.Events.EventHandler.RegisterEvent(eventName, handler);
            AddTagged(eventName, () => Opsive.Shared.Events.EventHandler.UnregisterEvent(eventName, handler));
        }

        public void Register<T1, T2>(string eventName, Action<T1, T2> handler)
        {
            Opsive.Shared.Events.EventHandler.RegisterEvent(eventName, handler);
            AddTagged(eventName, () => Opsive.Shared.Events.EventHandler.UnregisterEvent(eventName, handler));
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
            _taggedUnsubscribes.Clear();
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

        public void UnregisterAll() => UnsubscribeAll();

        public void DestroyAndRemove() => UnsubscribeAll();

        public void DisconnectListeners() => UnsubscribeAll();

        public void Cleanup() => UnsubscribeAll();

        /// <summary>
        /// Undoes every subscription; afterwards <see cref="IsAnyDisposed"/> tells late callbacks
        /// that their owner is gone.
        /// </summary>
        public void Dispose()
        {
            IsAnyDisposed = true;
            UnsubscribeAll();
        }

        /// <summary>
        /// True once the collection has been disposed.
        /// </summary>
        public bool IsAnyDisposed { get; private set; }

        /// <summary>
        /// Keeps the subscription handle so it is disposed with the rest.
        /// </summary>
        public void Notify(IDisposable subscription) => Add(subscription);

        internal static T SafeGet<T>(Func<T> getter) where T : class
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

        public override string ToString()
        {
            return $"{DebugNameOverride ?? nameof(AutoUnsubscribeCollection)} ({autoUnsubscribe.Count} subscriptions)";
        }
    }
}
