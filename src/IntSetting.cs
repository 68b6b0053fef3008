/*
 * Integer setting built on ClampedSetting that adds a step, a boolean reading of its value, and
 * type-aware comparison and copying.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Serializer = Sirenix.Serialization.Serializer;

[Serializable]
public partial class IntSetting : ClampedSetting<int>
{
    public IntSetting(int defaultValue = default, int min = default, int max = default, bool useDefaultValue = false)
        : base(defaultValue, min, max, useDefaultValue)
    {
    }

    public int  Value        { [MethodImpl(MethodImplOptions.NoInlining)] get { return currentValue; } }
    public int  DefaultValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return defaultValue; } }
    /// <summary>
    /// Any nonzero value counts as true, so 1 and -3 both read true and only 0 reads false.
    /// </summary>
    public bool ValueAsBool  { [MethodImpl(MethodImplOptions.NoInlining)] get { return currentValue != 0; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetValue(int value, bool skipBroadcast = false) => base.SetValue(value, skipBroadcast);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsEqualTo(ISetting otherSetting) => otherSetting is IntSetting other && currentValue == other.currentValue;

    /// <summary>
    /// Copies the current value, and unless onlyValues also the default, the range and the step.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void CopyFrom(ISetting otherSetting, bool onlyValues = true)
    {
        // Other setting types return before anything is copied, so the step is left alone as well.
        if (!(otherSetting is IntSetting other))
            return;

        CopyClampedFrom(other, onlyValues);
        // The step is copied after the clamped fields, and only when a full copy is requested.
        if (!onlyValues)
            step = other.step;
    }
}
