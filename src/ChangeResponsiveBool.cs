/*
 * Specialises ChangeResponsive for bool. It converts implicitly to and from bool, has a validator
 * that accepts a value only when it differs from the current one, and serialises through
 * NetStreaming's bool read and write.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Simple class for acting on small data changes with validation.
/// Useful for networking.
/// </summary>
[System.Serializable]
public partial class ChangeResponsiveBool : ChangeResponsive<bool>
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator ChangeResponsiveBool(bool defaultValue) => new() {currentValue = defaultValue};

    /// <summary>
    /// Reads as its current value; no value reads as the default.
    /// </summary>
    public static implicit operator bool(ChangeResponsiveBool value) => value != null ? value.currentValue : default;

    public override Func<bool, bool, bool> ForceChangeValidator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => (oldVal, newVal) => oldVal != newVal;
    }
    /// <summary>
    /// Sets the value through the change conditions; true when it now holds newVal.
    /// </summary>
    public bool SetBoolState(bool newVal)
    {
        Set(newVal);
        // Set may refuse the value, so the result is checked afterwards; asking for the value
        // already held also returns true.
        return currentValue == newVal;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override byte[] GetBytes() =>
        NetStreaming.Write(currentValue);
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetFromBytes(byte[] bytes) =>
        NetStreaming.Read(bytes, out currentValue);
}
