using System;
using System.Runtime.CompilerServices;
using UnityEngine.Scripting;
using UnityEngine.Serialization;
using Serializer = Sirenix.Serialization.Serializer;

/// <summary>
/// Serializable so the setting can be stored with the rest of the settings.
/// </summary>
[Serializable]
public partial class IntSetting : ClampedSetting<int>
{
    public IntSetting(int defaultValue = default, int min = default, int max = default, bool useDefaultValue = false)
        : base(defaultValue, min, max, useDefaultValue)
    {
    }

    public int  Value        { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
    public int  DefaultValue { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
    /// <summary>
    /// Reads the integer setting as a flag, for settings used as toggles.
    /// </summary>
    public bool ValueAsBool  { [MethodImpl(MethodImplOptions.NoInlining)] get { return false; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetValue(int value, bool skipBroadcast = false) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool IsEqualTo(ISetting otherSetting) => false;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void CopyFrom(ISetting otherSetting, bool onlyValues = true) { }
}
