using System;
using System.Collections.Generic;

/// <summary>
/// A value that tells its listeners when it changes (not when it is set to the value it holds).
/// </summary>
public class ObservableValue<T>
{
    private T _value;

    public ObservableValue(T value = default)
    {
        _value = value;
    }

    public event Action<T> ValueChanged;

    public T Value
    {
        get => _value;
        set
        {
            if (EqualityComparer<T>.Default.Equals(_value, value)) return;
            _value = value;
            ValueChanged?.Invoke(value);
        }
    }
}
