/*
 * Specialises ChangeResponsive for byte, converting implicitly to and from byte and serialising
 * the value with NetStreaming's number format.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Simple class for acting on small data changes with validation.
/// Useful for networking.
/// </summary>
[System.Serializable]
public partial class ChangeResponsiveByte : ChangeResponsive<byte>
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator ChangeResponsiveByte(byte defaultValue) => new() {currentValue = defaultValue};

    /// <summary>
    /// Reads as its current value; no value reads as the default.
    /// </summary>
    public static implicit operator byte(ChangeResponsiveByte value) => value != null ? value.currentValue : default;

    public byte MaxValue;

    /// <summary>
    /// A value passes only if it is at most MaxValue and differs from the current one. For example,
    /// with MaxValue 10, going from 5 to 11 fails and going from 5 to 10 passes.
    /// </summary>
    public override Func<byte, byte, bool> ForceChangeValidator => (oldVal, newVal) => newVal <= MaxValue && oldVal != newVal;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override byte[] GetBytes() =>
        NetStreaming.WriteNumber(currentValue);
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetFromBytes(byte[] bytes) =>
        NetStreaming.ReadNumber(bytes, out currentValue);
}
