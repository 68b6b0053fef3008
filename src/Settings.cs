/*
 * Base types for settings. In Setting<T>, the UI changes currentValue through SetValue, which
 * notifies OnValueChanged unless told to skip. CreateMemento takes a snapshot; RevertValue
 * restores it and HasChanges compares against it. Once NoResetToValueOperation is called,
 * resetting, snapshotting and reverting all return early. ClampedSetting adds stored bounds, and
 * StringSetting is a plain text setting.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Common contract that lets settings of different value types be compared and copied.
/// </summary>
/// <summary>
/// Holds three values: the current value, a memento to revert to, and the default.
/// </summary>
[Serializable]
public abstract partial class Setting<T> : ISetting
{
    /// <summary>
    /// Snapshot taken by CreateMemento; RevertValue restores it and HasChanges compares against it.
    /// </summary>
    public T mementoValue;

    public T currentValue;

    public  T defaultValue;

    public         T      Value                       { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return currentValue; } }
    public         T      DefaultValue                { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return defaultValue; } }

    /// <summary>
    /// Called by SetValue with the new value; direct field writes, as in constructors and CopyFrom,
    /// do not call it.
    /// </summary>
    public Action<T> OnValueChanged;

    public bool _useDefaultValue;

    /// <summary>
    /// Set by NoResetToValueOperation; no method here clears it again.
    /// </summary>
    public bool _noResetToValueOperation;

    public abstract bool IsEqualTo(ISetting otherSetting);

    public abstract void CopyFrom(ISetting otherSetting, bool onlyValues = true);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public virtual void SetValue(T value, bool skipBroadcast = false)
    {
        // Assigns even an unchanged value, so listeners still run when the same value is set
        // again.
        currentValue = value;

        if (skipBroadcast)
            return;

        OnValueChanged?.Invoke(currentValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public virtual void ResetToDefault()
    {
        if (_noResetToValueOperation) return;
        // Uses SetValue, so resetting also broadcasts the default.
        SetValue(defaultValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void CreateMemento()
    {
        if (_noResetToValueOperation) return;
        
        // After CreateMemento with "A", SetValue("B") makes HasChanges true, and setting "A" again
        // makes it false.
        mementoValue = Value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void RevertValue()
    {
        if (_noResetToValueOperation) return;

        SetValue(mementoValue);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void NoResetToValueOperation()
    {
        _noResetToValueOperation = true;
    }

    /// <summary>
    /// Returns if there are changes between value and mementoValue.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public bool HasChanges()
    {
        // Uses Equals on currentValue, so a null currentValue of a reference type throws
        // NullReferenceException.
        return !currentValue.Equals(mementoValue);
    }
}

[Serializable]
public abstract partial class ClampedSetting<T> : Setting<T>
{
    /// <summary>
    /// Bounds stored alongside the value and exposed through MinValue and MaxValue.
    /// </summary>
    public T max;

    public T min;

    public T MinValue { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return min; } }
    public T MaxValue { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get { return max; } }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public ClampedSetting(T defaultValue, T min, T max, bool useDefaultValue)
    {
        this.defaultValue = defaultValue;
        this.min = min;
        this.max = max;

        // Memento and current start at the default, so HasChanges is false right after
        // construction.
        mementoValue = defaultValue;
        currentValue = defaultValue;

        _useDefaultValue = useDefaultValue;
    }

    /// <summary>
    /// Copies the other setting's current value, and unless onlyValues also its default and range.
    /// </summary>
    protected void CopyClampedFrom(ClampedSetting<T> other, bool onlyValues)
    {
        // The memento is not copied in either mode, so HasChanges afterwards compares against this
        // setting's own snapshot.
        currentValue = other.currentValue;
        if (onlyValues)
            return;

        defaultValue = other.defaultValue;
        min = other.min;
        max = other.max;
    }
}

/// <summary>
/// Plain text setting; comparison and copy cast the other setting to StringSetting, which throws
/// InvalidCastException for other types.
/// </summary>
[Serializable]
public class StringSetting : Setting<string>
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override bool IsEqualTo(ISetting otherSetting)
    {
        return currentValue == ((StringSetting)otherSetting).currentValue;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public override void CopyFrom(ISetting otherSetting, bool onlyValues = true)
    {
        currentValue = ((StringSetting)otherSetting).currentValue;

        if (onlyValues)
            return;

        // With onlyValues false, the default is copied too; the memento stays as it was.
        defaultValue = ((StringSetting)otherSetting).defaultValue;
    }
}
