using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Scripting;
using Serializer = Sirenix.Serialization.Serializer;

/// <summary>
/// Serializable so the setting can be stored with the rest of the settings.
/// </summary>
[Serializable]
public class FloatSetting : ClampedSetting<float>
{
    public FloatSetting(float defaultValue = default, float min = default, float max = default, bool useDefaultValue = false)
        : base(defaultValue, min, max, useDefaultValue)
    {
    }

    public float Value        { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
    public float DefaultValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetValue(float value, bool skipBroadcast = false) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsEqualTo(ISetting otherSetting) => false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void CopyFrom(ISetting otherSetting, bool onlyValues = true) { }
}
