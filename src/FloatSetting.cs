/*
 * Float-valued setting built on ClampedSetting that exposes the stored current and default values
 * and adds type-aware comparison and copying between settings.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Scripting;
using Serializer = Sirenix.Serialization.Serializer;

[Serializable]
public class FloatSetting : ClampedSetting<float>
{
    /// <summary>
    /// All four arguments have defaults, so new FloatSetting() passes zeros and false to the base
    /// constructor.
    /// </summary>
    public FloatSetting(float defaultValue = default, float min = default, float max = default, bool useDefaultValue = false)
        : base(defaultValue, min, max, useDefaultValue)
    {
    }

    public float Value        { [MethodImpl(MethodImplOptions.NoInlining)] get { return currentValue; } }
    public float DefaultValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return defaultValue; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetValue(float value, bool skipBroadcast = false) => base.SetValue(value, skipBroadcast);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsEqualTo(ISetting otherSetting) => otherSetting is FloatSetting other && currentValue == other.currentValue;

    /// <summary>
    /// Copies the current value, and unless onlyValues also the default and the range.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void CopyFrom(ISetting otherSetting, bool onlyValues = true)
    {
        // A setting of any other type is ignored, leaving this one unchanged.
        if (otherSetting is FloatSetting other)
            CopyClampedFrom(other, onlyValues);
    }
}
