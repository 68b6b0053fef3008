using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary> Extended UnityEngine.PropertyAttribute to define the permissible drop down elements by defining the enum to enumerate. </summary>
public class EnumFlagsSingleSelectAttribute : PropertyAttribute
{
    public Type enumType;
    /// <summary>
    /// False when the given type cannot be enumerated; drawers should then skip the drop-down.
    /// </summary>
    public bool isEnumValid;

    public EnumFlagsSingleSelectAttribute(Type enumType)
    {
        this.enumType = enumType;
        isEnumValid = enumType != null && enumType.IsEnum;
    }

    public Type EnumType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => enumType;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => enumType = value;
    }

    public bool IsValid
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => isEnumValid;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set => isEnumValid = value;
    }
}
