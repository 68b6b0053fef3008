/*
 * A serializable value that notifies subscribers when set through Value, SetValue or SendEvent.
 * SetNoNotify and the constructors store the value without notifying. Dispose and ClearListeners
 * both drop every subscriber.
 */
using System;
using UnityEngine;

[Serializable]
public class EventVariable<T> : IDisposable
{
    private Action<T> onChanged;

    public event Action<T> OnChanged
    {
        add { onChanged += value; }
        remove { onChanged -= value; }
    }

    [SerializeField] public T value;

    public T Value
    {
        get { return value; }
        set
        {
            this.value = value;
            // Fires even when the new value equals the old one, and listeners receive the stored
            // value.
            onChanged?.Invoke(this.value);
        }
    }

    public void SetNoNotify(T v)
    {
        value = v;
    }
    
    public void Dispose()
    {
        onChanged = null;
    }
    public override string ToString() => value?.ToString() ?? "<null>";

    public void SubscribeAndCall(Action<T> action)
    {
        OnChanged += action;
        // Subscribes first, then calls only the new action with the current value, so that action
        // sees the present state at once.
        action(value);
    }

    public void SetValue(T v)
    {
        Value = v;
    }

    public EventVariable()
    {
    }

    public EventVariable(T initialValue)
    {
        value = initialValue;
    }

    public EventVariable(T initialValue, Action<T> onChanged)
    {
        value = initialValue;
        // The initial value is not sent to this handler.
        this.onChanged = onChanged;
    }

    public void Subscribe(Action<T> action) => OnChanged += action;

    public void SubscribeToAction(Action<T> action) => OnChanged += action;

    public void Unsubscribe(Action<T> action) => OnChanged -= action;

    public void UnsubscribeToAction(Action<T> action) => OnChanged -= action;

    /// <summary>
    /// Stores the value and lets every listener know, as setting Value does.
    /// </summary>
    public void SendEvent(T v) => Value = v;

    public void ClearListeners() => onChanged = null;
}
